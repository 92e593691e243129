// Stand-in for UnityEngine.SceneManagement: a scene load (at the start of the next frame) destroys the old scene's root objects, has the host build the new scene, then raises sceneLoaded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        /// <summary>
        /// Only the active scene counts as loaded, so additively loaded scenes report false, unlike
        /// Unity.
        /// </summary>
        public bool isLoaded => name != null && SceneManager.GetActiveScene().name == name;
        /// <summary>
        /// Returns every root object not marked DontDestroyOnLoad, whichever scene built it. Unity
        /// returns only this scene's roots.
        /// </summary>
        public GameObject[] GetRootGameObjects() =>
            EngineHost.AllObjects().Where(o => o.transform.parent == null && !o._dontDestroyOnLoad).ToArray();

        public static bool operator ==(Scene a, Scene b) => a.name == b.name;
        public static bool operator !=(Scene a, Scene b) => a.name != b.name;
        public bool Equals(Scene o) => this == o;
        public override bool Equals(object o) => o is Scene s && this == s;
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        static readonly List<string> s_known = new List<string>();
        static Scene s_active = new Scene { name = null, buildIndex = -1 };
        static readonly List<(string name, LoadSceneMode mode)> s_pending = new List<(string, LoadSceneMode)>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => s_active;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => s_pending.Add((sceneName, mode));
        /// <summary>
        /// The index counts scenes in the order first loaded here, not the build settings, and an
        /// unseen index throws.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => LoadScene(s_known[sceneBuildIndex]);

        internal static void ProcessPendingLoad()
        {
            var loads = s_pending.ToArray();
            s_pending.Clear();
            foreach (var (name, mode) in loads)
            {
                if (mode == LoadSceneMode.Single)
                    foreach (GameObject go in EngineHost.AllObjects())
                        if (go.transform.parent == null && !go._dontDestroyOnLoad) EngineHost.DestroyNow(go);
                if (!s_known.Contains(name)) s_known.Add(name);
                var scene = new Scene { name = name, buildIndex = s_known.IndexOf(name) };
                if (mode == LoadSceneMode.Single) s_active = scene;
                EngineHost.BuildScene?.Invoke(name);
                if (sceneLoaded == null) continue;
                foreach (Action<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
                {
                    try { handler(scene, mode); }
                    catch (Exception e) { EngineHost.LogException(e); }
                }
            }
        }

        internal static void ResetState()
        {
            s_pending.Clear();
            s_active = new Scene { name = null, buildIndex = -1 };
            sceneLoaded = null;
        }
    }
}
