// Stand-in for Zenject installers: InstallerBase, Installer<TDerived> (static Install through the container) and MonoInstaller.
using UnityEngine;

namespace Zenject
{
    public abstract class InstallerBase
    {
        [Inject]
        private DiContainer _container = null;

        protected DiContainer Container
        {
            get { return _container; }
        }

        /// <summary>
        /// Empty and virtual in this stub; in Zenject, InstallBindings is abstract, so every
        /// installer must override it.
        /// </summary>
        public virtual void InstallBindings()
        {
        }
    }

    public abstract class Installer<TDerived> : InstallerBase
        where TDerived : Installer<TDerived>
    {
        public static void Install(DiContainer container)
        {
            container.Instantiate<TDerived>().InstallBindings();
        }
    }

    public abstract class MonoInstaller : MonoBehaviour
    {
        [Inject]
        private DiContainer _container = null;

        protected DiContainer Container
        {
            get { return _container; }
        }

        public virtual void InstallBindings()
        {
        }
    }
}
