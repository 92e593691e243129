// The prefabs the game loads or is handed, built in code once and kept under an inactive holder.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        private static readonly Dictionary<string, GameObject> Cache = new Dictionary<string, GameObject>();
        private static GameObject _holder;

        // Builders by resource path; a path not listed here is tried against the prefix builders.
        private static readonly Dictionary<string, Func<GameObject, GameObject>> Builders = new Dictionary<string, Func<GameObject, GameObject>>();
        private static readonly List<(string Prefix, Func<string, GameObject, GameObject> Build)> PrefixBuilders = new List<(string, Func<string, GameObject, GameObject>)>();

        // Each part registers its builders in a Register* method of its own file.
        static Prefabs()
        {
            foreach (var register in typeof(Prefabs).GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
                if (register.Name.StartsWith("Register"))
                    register.Invoke(null, null);
        }

        public static void Clear()
        {
            Cache.Clear();
            _holder = null;
        }

        public static GameObject Get(string path)
        {
            if (Cache.TryGetValue(path, out var prefab) && prefab != null)
                return prefab;
            if (_holder == null)
            {
                _holder = Build.Go("[Prefabs]", (Transform)null, false);
                UnityEngine.Object.DontDestroyOnLoad(_holder);
            }
            prefab = null;
            if (Builders.TryGetValue(path, out var build))
                prefab = build(_holder);
            else
                foreach (var (prefix, buildByPath) in PrefixBuilders)
                    if (path.StartsWith(prefix) && (prefab = buildByPath(path, _holder)) != null)
                        break;
            if (prefab != null)
                prefab.name = path.Substring(path.LastIndexOf('/') + 1);
            return Cache[path] = prefab;
        }

        // The engine's Resources hook: prefabs come from here, data files from the Resources folder.
        public static UnityEngine.Object Load(string path, Type type)
        {
            if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type) && type != typeof(UnityEngine.Object))
                return type == typeof(UnityEngine.Audio.AudioMixer) ? new UnityEngine.Audio.AudioMixer("Music", "Sfx", "Voice") : null;
            return Get(path);
        }

        private static GameObject Root(GameObject holder, string name) => Build.Go(name, holder);
    }
}
