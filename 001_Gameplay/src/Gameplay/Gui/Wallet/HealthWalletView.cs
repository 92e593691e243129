/*
 * Health button that uses the three-state icon with EnergyResrotingCoef as its coefficient and a
 * bar 394 units long. It refreshes bar, label and icon on health changes and on pet purchases,
 * recomputing marker positions after pet purchases. Clicking opens the health page of the
 * happiness-and-health screen.
 */
using Zenject;
using UserData;

namespace Gameplay.Gui.Wallet
{
    public class HealthWalletView : AbstractWalletViewWithConditions
    {
        #region Zenject 

        [Inject]
        private readonly GameplaySceneController _gameplaySceneController;

        #endregion

        #region Propeties
            
        /// <summary>
        /// Compared with 1 in the base class to pick state1, state2 or state3.
        /// </summary>
        protected override float _coef => _userWalletService.EnergyResrotingCoef;

        protected override float _totalProgressBarScale => 394;

        #endregion

        #region HealthWalletView

        protected override void OnEnable()
        {
            base.OnEnable();

            _userWalletService.OnHealthValueChanged += HealthValueChangedHandler;
			_userWalletService.OnGoodsPurchased += GoodsPurchasedHandler;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            _userWalletService.OnHealthValueChanged -= HealthValueChangedHandler;
			_userWalletService.OnGoodsPurchased -= GoodsPurchasedHandler;
        }

        protected override void Awake()
        {
            base.Awake();

            // Sets the initial icon without animation before the handler's animated RefreshState
            // call.
            RefreshState(false);
            HealthValueChangedHandler();

            // Markers use the current maximum health as their scale.
            RefreshBorders(_userWalletService.HealthMaxValue);
        }

        private void HealthValueChangedHandler()
        {
            var maxHealth = _userWalletService.HealthMaxValue;
            // With health 30 of 120, progress is 0.25.
            SetProgress((float)_userWalletService.Health / maxHealth);
            // Fills the captured template with {0} current health and {1} maximum.
            SetLabel(string.Format(_formatString, _userWalletService.Health.ToString(), maxHealth.ToString()));
            RefreshState(true);
        }

		private void GoodsPurchasedHandler(ShopGoodsType shopGoodsType, string id)
        {
			// Only pet purchases trigger a refresh; other goods are ignored.
			if (shopGoodsType != ShopGoodsType.Pet)
			{
				return;	
			}
			
			HealthValueChangedHandler();
            // The maximum is read again here, so the markers match it.
            RefreshBorders(_userWalletService.HealthMaxValue);
        }

        protected override void ButtonAction()
        {
            _gameplaySceneController.ShowScreen(ScreenId.happinessAndHealth, (int)ScreenHappinessAndHealthPageId.Health);
        }

        #endregion
    }
}
