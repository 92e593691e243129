/*
 * Binds PushController to the concrete type T as a single component on a new GameObject. NonLazy
 * creates it when the container starts, so its Awake runs and sets up notifications. A is bound as
 * a single instance under its interfaces and itself.
 */
#region

using Zenject;

#endregion

namespace PushNotifications
{
    public class LocalPushNotificationInstaller<T, A>
        : Installer<LocalPushNotificationInstaller<T, A>>
        where T : PushController
        where A : IPushRequestChecker
    {
        #region Methods

        public override void InstallBindings()
        {
            Container.Bind<PushController>()
               .To<T>()
               .FromNewComponentOnNewGameObject()
               .AsSingle().NonLazy();

            Container.BindInterfacesAndSelfTo<A>()
               .AsSingle();
        }

        #endregion
    }
}
