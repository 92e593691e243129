/*
 * Binds one shared LevelChanger, and creates the load-screen manager of type T from the given
 * prefab at install time, injected as LoadscreenManager.
 */
using UnityEngine;
using Zenject;

public class LevelChangerInstaller
{
    public static void Install<T>(DiContainer container, GameObject loadscreenPrefab)
         where T : LoadscreenManager
    {
        container.Bind<LevelChanger>().AsSingle();

        container.Bind<LoadscreenManager>().To<T>().FromComponentInNewPrefab(loadscreenPrefab).AsSingle().NonLazy();
    }
}
