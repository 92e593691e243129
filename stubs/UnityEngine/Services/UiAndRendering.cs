// Stand-in for the UnityEngine.UI and UnityEngine.Rendering namespaces, which the game imports without calling into them: each holds one plain component so the imports resolve.
namespace UnityEngine.UI
{
    // The base of UI visuals: a tint colour.
    public abstract class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}

namespace UnityEngine.Rendering
{
    // Draw-order settings shared by a subtree of renderers.
    public class SortingGroup : Behaviour
    {
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }
}
