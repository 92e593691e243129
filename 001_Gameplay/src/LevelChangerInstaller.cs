using UnityEngine;
using Zenject;

public class LevelChangerInstaller
{
    public static void Install<T>(DiContainer container, GameObject loadscreenPrefab)
         where T : LoadscreenManager
    {
        container.Bind<LevelChanger>().AsSingle();

        container.Bind<T>().FromComponentInNewPrefab(loadscreenPrefab).AsSingle().NonLazy();
    }
}
