/*
 * Binds the slots scene: a single TutorialStepFactory and SlotsProbabilityTable, and the scene's
 * SlotsGameController as an instance.
 */
using UnityEngine;
using Zenject;

namespace MiniGames.Slots
{
    public class SlotsInstaller : MonoInstaller
    {
        [SerializeField] private SlotsGameController _slotsGameController;
        
        public override void InstallBindings()
        {
            Container.Bind<Tutorial.TutorialStepFactory>().AsSingle();
            Container.Bind<SlotsGameController>().FromInstance(_slotsGameController).AsSingle();
            Container.Bind<SlotsProbabilityTable>().AsSingle();
        }
    }
}
