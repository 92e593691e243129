/*
 * Happiness button that uses the three-state icon with EnergySpentCoef as its coefficient and a
 * bar 372 units long. It refreshes bar, label and icon on happiness changes and on pet purchases,
 * recomputing marker positions after pet purchases. Clicking opens the happiness page of the
 * happiness-and-health screen.
 */
using Zenject;
using UserData;

namespace Gameplay.Gui.Wallet
{
    public class HappinessWalletView : AbstractWalletViewWithConditions
    {
        #region Zenject 

        [Inject]
        private readonly GameplaySceneController _gameplaySceneController;

        #endregion

        #region Propeties

        /// <summary>
        /// Above 1, below 1 or equal to 1 selects state1, state3 or state2 in the base class.
        /// </summary>
        protected override float _coef => _userWalletService.EnergySpentCoef;

        protected override float _totalProgressBarScale => 372;

        #endregion

        #region HappinessWalletView

        protected override void OnEnable()
        {
            base.OnEnable();

            _userWalletService.OnHappinessValueChanged += HappinessValueChangedHandler;
			_userWalletService.OnGoodsPurchased += GoodsPurchasedHandler;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            _userWalletService.OnHappinessValueChanged -= HappinessValueChangedHandler;
			_userWalletService.OnGoodsPurchased -= GoodsPurchasedHandler;
        }

        protected override void Awake()
        {
            base.Awake();

            // The first icon is set without animation, so the animated RefreshState in the next
            // call finds the same state and does nothing.
            RefreshState(false);
            HappinessValueChangedHandler();

            // Markers are placed against the current maximum happiness.
            RefreshBorders(_userWalletService.HappinessMaxValue);
        }

		private void GoodsPurchasedHandler(ShopGoodsType shopGoodsType, string id)
        {
			// Only pet purchases are handled; any other goods type is ignored.
			if (shopGoodsType != ShopGoodsType.Pet)
			{
				return;	
			}
			
			HappinessValueChangedHandler();
            // Markers are recomputed because they depend on the maximum passed in here.
            RefreshBorders(_userWalletService.HappinessMaxValue);
        }

        private void HappinessValueChangedHandler()
        {
            var maxHappiness = _userWalletService.HappinessMaxValue;
            // With happiness 45 of 90, the float division gives 0.5.
            SetProgress((float)_userWalletService.Happiness / maxHappiness);
            SetLabel(string.Format(_formatString, _userWalletService.Happiness.ToString(), maxHappiness.ToString()));
            // Animated, so a state change caused by a value change pops the icon.
            RefreshState(true);
        }

        protected override void ButtonAction()
        {
            // The page enum is cast to int for the scene controller.
            _gameplaySceneController.ShowScreen(ScreenId.happinessAndHealth, (int)ScreenHappinessAndHealthPageId.Happiness);
        }

        #endregion
    }
}
