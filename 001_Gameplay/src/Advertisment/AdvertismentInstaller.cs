/*
 * Registers one ad setup in a Zenject container. The concrete AdvertismentController subclass T
 * and the IAdBehavior implementation A are chosen per installer.
 */
using UnityEngine;
using Zenject;

namespace Advertisment
{
	public class AdvertismentInstaller<T, A> : Installer<AdvertismentInstaller<T, A>> where T : AdvertismentController where A : IAdBehavior
	{
		public override void InstallBindings()
		{
			// T is created as a component on its own new GameObject. Its IInitializable and
			// IDisposable bindings make the container call Initialize and Dispose on it.
			Container.Bind(typeof(AdvertismentController), typeof(IInitializable), typeof(System.IDisposable)).To<T>().FromNewComponentOnNewGameObject().AsSingle().NonLazy();
			Container.Bind<Additional.AdvertismentBannerController>().AsSingle().NonLazy();
			Container.BindInterfacesAndSelfTo<Additional.AdvertismentSoundSwitcher>().AsSingle().NonLazy();
			Container.Bind<IAdBehavior>().To<A>().AsSingle().NonLazy();
		}
	}
}
