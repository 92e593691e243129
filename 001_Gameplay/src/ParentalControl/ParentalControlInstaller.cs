/*
 * Binds one T instance under its interfaces and its own type, so both IParentalControl and the
 * concrete class resolve to it.
 */
using Zenject;

namespace ParentalControl
{
	public class ParentalControlInstaller<T> : Zenject.Installer<ParentalControl.ParentalControlInstaller<T>> where T : IParentalControl
	{
		public override void InstallBindings()
		{
			Container.BindInterfacesAndSelfTo<T>().AsSingle();
		}
	}
}
