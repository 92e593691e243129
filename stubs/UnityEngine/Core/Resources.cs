// Stand-in for UnityEngine.Resources: asks the host's hook first (prefabs built in code), else reads text files under the Resources folder; missing art and audio become blank placeholders.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] s_extensions = { "", ".json", ".txt", ".bytes", ".csv", ".xml" };

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            Object found = EngineHost.LoadResource?.Invoke(path, type);
            if (found is GameObject go && typeof(Component).IsAssignableFrom(type)) found = go.GetComponent(type);
            if (found != null && type.IsInstanceOfType(found)) return found;

            if (type.IsAssignableFrom(typeof(TextAsset)) && EngineHost.ResourcesFolder != null)
                foreach (string ext in s_extensions)
                {
                    string file = Path.Combine(EngineHost.ResourcesFolder, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }

            // A missing Sprite, Texture2D or AudioClip gives a 1x1 or empty placeholder here.
            // Unity's Resources.Load returns null for a missing asset.
            Object blank = null;
            if (type == typeof(Sprite)) blank = new Sprite { texture = new Texture2D(1, 1) };
            else if (type == typeof(Texture2D)) blank = new Texture2D(1, 1);
            else if (type == typeof(AudioClip)) blank = new AudioClip();
            if (blank != null) blank.name = Path.GetFileName(path);
            return blank;
        }
    }
}
