/*
 * Money button whose label counts from the last shown amount to the new balance over one second,
 * alongside the current salary. Its bar shows progress toward the next salary and refreshes on
 * energy changes. _cachedMoneyValue holds the target of the latest tween, and each new change
 * kills the running tween before starting another.
 */
using DG.Tweening;
using Zenject;
using UserData;

namespace Gameplay.Gui.Wallet
{
    public class MoneyWalletView : AbstractWalletView
    {
        #region Zenject 

        [Inject]
        private readonly PopupManager _popupManager;
        [Inject]
        private readonly UserData.UserWalletService _userWalletService;
        [Inject]
        private readonly UserData.UserWorkService _userWorkService;

        #endregion

        #region private fields

        /// <summary>
        /// Last balance the label was told to reach; the next tween starts from it.
        /// </summary>
        private int _cachedMoneyValue;

        /// <summary>
        /// Running count-up tween; cleared on completion and killed on a new change or on disable.
        /// </summary>
        private Tween _tween;

        #endregion

        #region MonoBehaviour

        protected override void OnEnable()
        {
            base.OnEnable();

            _userWalletService.OnMoneyValueChanged += MoneyValueChangedHandler;
            _userWalletService.OnEnergyValueChanged += EnergyValueChangedHandler;
            _userWorkService.OnChangeWork += MoneyValueChangedHandler;

            // Runs on every enable so the label and bar catch up with changes made while the view
            // was disabled.
            MoneyValueChangedHandler();
            EnergyValueChangedHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            _userWalletService.OnMoneyValueChanged -= MoneyValueChangedHandler;
            _userWalletService.OnEnergyValueChanged -= EnergyValueChangedHandler;
            _userWorkService.OnChangeWork -= MoneyValueChangedHandler;
            _tween?.Kill();
        }

        protected override void Awake()
        {
            base.Awake();

            // The cache is seeded before the first tween, so the first count starts from the real
            // balance rather than 0.
            _cachedMoneyValue = _userWalletService.Money;
            SetLabelWithMoney(_cachedMoneyValue);
            MoneyValueChangedHandler();
            EnergyValueChangedHandler();
        }

        #endregion

        #region MoneyWalletView

        private void SetLabelWithMoney(int value)
        {
            // Fills the captured template with {0} the displayed money and {1} the current salary.
            SetLabel(string.Format(_formatString, value.ToString(), _userWorkService.CurrentSalary.ToString()));
        }

        private void MoneyValueChangedHandler()
        {
            // Captured in a local so the tween's getter always returns this start value, even
            // after the cache moves on below.
            var oldValue = _cachedMoneyValue;

            _tween?.Kill();
            // DOTween interpolates the int linearly and calls SetLabelWithMoney each update: going
            // from 100 to 250, the label counts up over 1 s.
            _tween = DOTween
                .To(() => oldValue, SetLabelWithMoney, _userWalletService.Money, 1)
                .SetEase(Ease.Linear)
                .OnComplete(() => _tween = null);

            // Updated right away, so a change mid-tween makes the next count start from the
            // previous target, not the number on screen.
            _cachedMoneyValue = _userWalletService.Money;
        }

        private void EnergyValueChangedHandler()
        {
            // Salary progress is shown on the bar and is refreshed on energy changes.
            SetProgress(_userWorkService.ProgressToSalary);
        }

        protected override void ButtonAction()
        {
            // Opens the not-enough-money popup with its default arguments.
            _popupManager.ShowPopup(PopupId.NotEnoughMoney);
        }

        #endregion
    }
}
