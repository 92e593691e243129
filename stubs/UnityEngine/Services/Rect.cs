// Stand-in for UnityEngine.Rect and UnityEngine.LayerMask: a screen rectangle, and layer masks with the project's layer names.
using System;

namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public float xMin => x;
        public float yMax => y + height;
    }

    public struct LayerMask
    {
        // The project's layer table: Unity's built-in layers and the user layers the game names.
        public static readonly string[] LayerNames = CreateLayerNames();

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName) => Array.IndexOf(LayerNames, layerName);

        private static string[] CreateLayerNames()
        {
            var names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "Default(Character)";
            names[9] = "Popups";
            return names;
        }
    }
}
