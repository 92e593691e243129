// Stand-in for Zenject's contexts: ProjectContext (one container for the whole run, kept across scenes) and SceneContext (a child container per scene), each running Initialize/Tick/Dispose of its bindings.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zenject
{
    // NonLazy, then IInitializable.Initialize in binding order; ITickable.Tick per frame; IDisposable.Dispose once at the end.
    internal class ContextKernel
    {
        private List<ITickable> _tickables = new List<ITickable>();
        private List<IDisposable> _disposables = new List<IDisposable>();
        private bool _disposed;

        public void Start(DiContainer container)
        {
            container.ResolveNonLazy();
            var initializables = container.ResolveAllOwn<IInitializable>();
            _tickables = container.ResolveAllOwn<ITickable>();
            _disposables = container.ResolveAllOwn<IDisposable>();
            foreach (var initializable in initializables)
                initializable.Initialize();
        }

        public void Tick()
        {
            foreach (var tickable in _tickables.ToArray())
                tickable.Tick();
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            foreach (var disposable in _disposables)
                disposable.Dispose();
        }
    }

    // The host calls ProjectContext.Instance.Install(...) once at boot, and ProjectContext.Reset() to drop it (e.g. between test boots).
    public class ProjectContext : MonoBehaviour
    {
        private static ProjectContext _instance;

        private readonly ContextKernel _kernel = new ContextKernel();
        private DiContainer _container;

        public static ProjectContext Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject("ProjectContext");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<ProjectContext>();
                }
                return _instance;
            }
        }

        public DiContainer Container
        {
            get
            {
                if (_container == null)
                    _container = new DiContainer { DefaultParent = transform };
                return _container;
            }
        }

        public void Install(params Action<DiContainer>[] installs)
        {
            foreach (var install in installs)
                install(Container);
            _kernel.Start(Container);
        }

        public static void Reset()
        {
            // works before or after EngineHost.Reset (which destroys objects without callbacks)
            var context = _instance;
            _instance = null;
            if ((object)context == null)
                return;
            context._kernel.Dispose();
            if (context != null)
                DestroyImmediate(context.gameObject);
        }

        private void Update()
        {
            _kernel.Tick();
        }

        private void OnDestroy()
        {
            _kernel.Dispose();
            if (_instance == this)
                _instance = null;
        }
    }

    // The host adds this to an active object after building a scene (its objects inactive), fills the lists, then calls Run().
    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();
        public List<Action<DiContainer>> Installs = new List<Action<DiContainer>>();
        // roots that are active by design: activated after every scene object has been injected
        public List<GameObject> RootsToActivate = new List<GameObject>();

        private readonly ContextKernel _kernel = new ContextKernel();

        public DiContainer Container { get; private set; }

        public void Run()
        {
            Container = ProjectContext.Instance.Container.CreateSubContainer();
            foreach (var installer in Installers)
                Container.Inject(installer);
            foreach (var install in Installs)
                install(Container);
            foreach (var installer in Installers)
                installer.InstallBindings();

            // listed before injecting, so objects that injection creates are not injected twice
            var behaviours = new List<MonoBehaviour>();
            foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
                behaviours.AddRange(root.GetComponentsInChildren<MonoBehaviour>(true));
            foreach (var behaviour in behaviours)
            {
                if (!(behaviour is MonoInstaller && Installers.Contains((MonoInstaller)behaviour)))
                    Container.Inject(behaviour);
            }
            foreach (var root in RootsToActivate)
                root.SetActive(true);

            _kernel.Start(Container);
        }

        private void Update()
        {
            _kernel.Tick();
        }

        private void OnDestroy()
        {
            _kernel.Dispose();
        }
    }
}
