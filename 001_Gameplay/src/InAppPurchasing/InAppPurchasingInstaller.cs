/*
 * Registers the purchasing services in a Zenject container: a TimeService on its own new game
 * object, one shared InAppDictionary, the InAppController from the given prefab, and the two
 * stores under the ids InAppController injects by.
 */
using UnityEngine;
using Zenject;

namespace InAppPurchasing
{
    public class InAppPurchasingInstaller
    {
        public static void Install(DiContainer container, GameObject inAppScreenCamera)
        {
            container.Bind<TimeService>().FromNewComponentOnNewGameObject().AsSingle().NonLazy();
            container.Bind<InAppDictionary>().AsSingle();
            // NonLazy creates the time service and the controller when the container is built, not
            // on first request.
            container.Bind<InAppController>().FromComponentInNewPrefab(inAppScreenCamera).AsSingle().NonLazy();

            BindStore(container);
        }

        private static void BindStore(DiContainer container)
        {
            container.Bind<IStore>().WithId(InAppController.EmulationStoreId).To<EditorStore>().AsSingle();
            container.Bind<IStore>().WithId(InAppController.RealStoreId).To<GooglePlayStore>().AsSingle();
        }
    }
}
