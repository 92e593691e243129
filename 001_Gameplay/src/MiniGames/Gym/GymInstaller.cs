/*
 * Registers the gym scene's Zenject bindings: one tutorial step factory, the scene's controller
 * instance, and the difficulty dictionary bound to its interfaces as well, so that its Initialize
 * gets called.
 */
using Tutorial;
using UnityEngine;
using Zenject;

namespace MiniGames.Gym
{
    public class GymInstaller : MonoInstaller
    {
        [SerializeField] private GymSceneController _gymSceneController;
        
        public override void InstallBindings()
        {
            Container.Bind<TutorialStepFactory>().AsSingle();
            Container.Bind<GymSceneController>().FromInstance(_gymSceneController).AsSingle();
            Container.BindInterfacesAndSelfTo<GymDifficultyDictionary>().AsSingle();
        }
    }
}
