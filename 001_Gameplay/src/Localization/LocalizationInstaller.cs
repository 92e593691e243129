/*
 * Zenject installer that binds ILocalizationController to T as one shared instance, created at
 * container startup rather than on first request.
 */
using Zenject;

namespace Localization
{
	public class LocalizationInstaller<T> : Zenject.Installer<Localization.LocalizationInstaller<T>> where T : ILocalizationController
	{
		public override void InstallBindings()
		{
			Container.Bind<ILocalizationController>().To<T>().AsSingle().NonLazy();
		}
	}
}
