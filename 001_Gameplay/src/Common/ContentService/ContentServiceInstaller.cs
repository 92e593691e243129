/*
 * Binds FullVersionInAppHandler and FreemiumContentService as singletons. The service is also
 * bound to its interfaces and created eagerly, so it starts listening for purchases at startup.
 */
using Zenject;

namespace Common.ContentService
{
    public class ContentServiceInstaller : Installer<ContentServiceInstaller>
    {
        public override void InstallBindings()
        {
            Container
                .Bind<FullVersionInAppHandler>()
                .AsSingle();

            Container
                .BindInterfacesAndSelfTo<FreemiumContentService>()
                .AsSingle()
                .NonLazy();
        }
    }
}
