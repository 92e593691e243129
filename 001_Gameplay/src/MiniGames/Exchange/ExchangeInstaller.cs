/*
 * Binds the exchange scene's services for Zenject: the controller and balancer from scene
 * instances, and the values generator, pattern dictionary and tutorial step factory as singletons.
 * The money view GameObject is bound under the "MoneyView" id.
 */
using UnityEngine;
using Zenject;

namespace MiniGames.Exchange {
    public class ExchangeInstaller : MonoInstaller {
        public const string MoneyViewBindId = "MoneyView";

        [SerializeField] private ExchangeGameController _exchangeGameController;
        [SerializeField] private ExchangeBalancer _exchangeBalancer;
        [SerializeField] private GameObject _moneyView;

        public override void InstallBindings() {
            Container.Bind<Tutorial.TutorialStepFactory>().AsSingle();

            Container.Bind<ExchangeBalancer>().FromInstance(_exchangeBalancer).AsSingle();
            Container.Bind<ExchangeGameController>().FromInstance(_exchangeGameController).AsSingle();
            // Binding its interfaces makes Zenject call the generator's Initialize and Dispose,
            // which subscribe and unsubscribe its event handlers.
            Container.BindInterfacesAndSelfTo<ExchangeValuesGenerator>().AsSingle();
            Container.Bind<ExchangePatternDictionary>().AsSingle();

            Container.Bind<GameObject>().WithId(MoneyViewBindId).FromInstance(_moneyView).AsSingle();
        }
    }
}
