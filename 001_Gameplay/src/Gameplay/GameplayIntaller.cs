/*
 * Zenject scene installer for gameplay. It binds scene-placed components by instance, binds
 * services and factories the container creates as singles, and registers the random-events
 * services.
 */
using Gameplay.RandomEvents;
using Tutorial;
using Zenject;
using UnityEngine;

namespace Gameplay
{
    public class GameplayIntaller : MonoInstaller
    {
        [SerializeField] private GameplaySceneController _gameplaySceneController;
        [SerializeField] private GUIController _guiController;
        [SerializeField] private ScreensFactory _screensFactory;
        [SerializeField] private GameplayWorld _gameplayWorld;
        
        public override void InstallBindings()
        {
            // The container constructs these singles itself, unlike the FromInstance bindings,
            // which reuse objects assigned in the inspector.
            Container.Bind<TutorialStepFactory>().AsSingle ();
            
            Container.Bind<GameplaySceneController>().FromInstance (_gameplaySceneController).AsSingle ();
            Container.Bind<GUIController>().FromInstance (_guiController).AsSingle();
            Container.Bind<ScreensFactory>().FromInstance (_screensFactory).AsSingle ();
            
            Container.Bind<ActionPanelsFactory> ().AsSingle ();
            
            // BindInterfacesAndSelfTo lets the monitor be resolved through any interface it
            // implements as well as its own type.
            Container.BindInterfacesAndSelfTo<GameplaySceneMonitor> ().AsSingle ();
            
            Container.Bind<GameplayWorld>().FromInstance (_gameplayWorld).AsSingle ();
            
            InstallRandomEvents ();
        }

        private void InstallRandomEvents ()
        {
            // NonLazy creates the random events service when the container is built, instead of
            // waiting for the first object that injects it.
            Container.BindInterfacesAndSelfTo<RandomEventsService> ().AsSingle ().NonLazy ();
            Container.Bind<StartGameRandomEventFactory>().AsSingle ();
        }
    }
}
