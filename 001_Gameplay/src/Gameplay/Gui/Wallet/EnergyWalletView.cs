/*
 * Energy button with a progress bar and a label showing current energy, maximum and, below
 * maximum, a restore countdown. It refreshes on energy changes, on transport purchases, and once a
 * second through InvokeRepeating so the countdown keeps ticking without events. Health changes
 * rebuild only the label. Clicking opens the not-enough-energy popup.
 */
using UnityEngine;
using Zenject;
using DG.Tweening;
using TMPro;
using UserData;

namespace Gameplay.Gui.Wallet
{
    public class EnergyWalletView : AbstractWalletView
    {
        #region CONST

        /// <summary>
        /// Appended after the numbers when energy is below max; the TextMeshPro size tag draws the
        /// timer at 85% size.
        /// </summary>
        private const string TimerFormat = " <size=85%>{0}</size>";

        #endregion

        #region Zenject 

        [Inject]
        private readonly PopupManager _popupManager;
        [Inject]
        private readonly UserData.UserWalletService _userWalletService;
        [Inject]
        private readonly UserCorrectorsAndTimers _userCorrectorsAndTimers;

        #endregion

        #region MonoBehaviour

        protected override void OnEnable()
        {
            base.OnEnable();

            _userWalletService.OnEnergyValueChanged += EnergyValueChangedHandler;
            _userWalletService.OnHealthValueChanged += HealthValueChangedHandler;
            _userWalletService.OnGoodsPurchased += GoodsPurchasedHandler;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            _userWalletService.OnEnergyValueChanged -= EnergyValueChangedHandler;
            _userWalletService.OnHealthValueChanged -= HealthValueChangedHandler;
            _userWalletService.OnGoodsPurchased -= GoodsPurchasedHandler;
        }

        protected override void Awake()
        {
            base.Awake();
            // Called right after base.Awake has captured the format string, so the first label is
            // filled correctly.
            EnergyValueChangedHandler();

            // First tick after 0.05 s, then every second. This updates the countdown text, which
            // fires no event of its own.
            InvokeRepeating(nameof(EnergyValueChangedHandler), 0.05f, 1f);
        }

        #endregion

        #region EnergyWalletView

        private void EnergyValueChangedHandler()
        {
            // The cast to float avoids integer division: 7 of 10 gives 0.7 rather than 0.
            SetProgress((float)_userWalletService.Energy / _userWalletService.EnergyMaxValue);
            UpdateLabel();
        }

        private void HealthValueChangedHandler()
        {
            UpdateLabel();
        }

        private void GoodsPurchasedHandler(ShopGoodsType shopGoodsType, string id)
        {
            // Only transport purchases trigger a refresh here; other goods types are ignored.
            if (shopGoodsType != ShopGoodsType.Transport)
            {
                return;
            }

            EnergyValueChangedHandler();
        }

        private void UpdateLabel()
        {
            var maxEnergy = _userWalletService.EnergyMaxValue;
            // At full energy the timer part is empty, so 10/10 shows only the two numbers.
            var timerPart = _userWalletService.Energy == maxEnergy ? string.Empty : string.Format(TimerFormat, _userCorrectorsAndTimers.EnergyResoreTimerString);
            // Fills the captured template with {0} energy, {1} maximum and {2} the optional timer
            // part.
            SetLabel(string.Format(_formatString, _userWalletService.Energy.ToString(), maxEnergy.ToString(), timerPart));
        }

        protected override void ButtonAction()
        {
            // Opens the not-enough-energy popup with a null argument and true.
            _popupManager.ShowPopup(PopupId.NotEnoughEnergy, null, true);
        }

        #endregion
    }
}
