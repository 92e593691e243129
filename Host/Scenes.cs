// Each scene named by LevelId, built in code when the game loads it: its objects are made inactive,
// then the scene context injects them with the scene's installers and activates them.
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Host
{
    public static partial class Scenes
    {
        // A scene's builder is the method Build<scene name>(SceneBuilder) in the scene's own file.
        public static void Build(string sceneName)
        {
            var scene = new SceneBuilder();
            typeof(Scenes).GetMethod("Build" + sceneName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                ?.Invoke(null, new object[] { scene });
            scene.Run();
        }
    }

    public class SceneBuilder
    {
        private readonly List<GameObject> _roots = new List<GameObject>();
        private readonly List<MonoInstaller> _installers = new List<MonoInstaller>();

        // A root object of the scene, inactive until the scene context has injected it.
        public GameObject Root(string name)
        {
            var root = Host.Build.Go(name, (Transform)null, false);
            _roots.Add(root);
            return root;
        }

        // The scene's background music.
        public void Music(string key) =>
            Host.Build.Set(Host.Build.Add<BgMusicController>(Root("BgMusic")), "_musicList", new List<string> { key });

        public T Installer<T>(GameObject go) where T : MonoInstaller
        {
            var installer = Host.Build.Add<T>(go);
            _installers.Add(installer);
            return installer;
        }

        public void Run()
        {
            var context = new GameObject("SceneContext").AddComponent<SceneContext>();
            // each scene's popups are made by a factory of the scene's container, so they see its objects
            context.Installs.Add(container => container.BindInterfacesAndSelfTo<PopupFactory>().AsSingle().NonLazy());
            context.Installers.AddRange(_installers);
            context.RootsToActivate.AddRange(_roots);
            context.Run();
        }
    }
}
