/*
 * Binds the roulette scene's services in the Zenject container. TutorialStepFactory and
 * RouletteCellDictionary are created by the container as singletons. The camera, controller, chip
 * factory, table, machine and custer are the scene instances assigned in the inspector.
 */
using UnityEngine;
using Zenject;

namespace MiniGames.Roulette
{
    public class RouletteInstaller : MonoInstaller
    {
        [SerializeField] private Camera _uiCamera;
        [SerializeField] private RouletteGameController _rouletteGameController;
        [SerializeField] private RouletteChipFactory _rouletteChipFactory;
        [SerializeField] private RouletteTable _rouletteTable;
        [SerializeField] private RouletteMachine _rouletteMachine;
        [SerializeField] private RouletteCuster _rouletteCuster;

        /// <summary>
        /// Injection points ask for this id to get the UI camera instead of any other bound Camera.
        /// </summary>
        public const string UiCameraId = "UiCamera";

        public override void InstallBindings()
        {
            Container.Bind<Tutorial.TutorialStepFactory>().AsSingle();
            // Because of the id, this binding only resolves for injections that request
            // UiCameraId.
            Container.Bind<Camera>().WithId(UiCameraId).FromInstance(_uiCamera).AsSingle();
            Container.Bind<RouletteCellDictionary>().AsSingle();
            Container.Bind<RouletteGameController>().FromInstance(_rouletteGameController).AsSingle();
            Container.Bind<RouletteChipFactory>().FromInstance(_rouletteChipFactory).AsSingle();
            Container.Bind<RouletteTable>().FromInstance(_rouletteTable).AsSingle();
            Container.Bind<RouletteMachine>().FromInstance(_rouletteMachine).AsSingle();
            Container.Bind<RouletteCuster>().FromInstance(_rouletteCuster).AsSingle();
        }
    }
}
