/*
 * The slots bet picker. Its value is bounded between 0 and the wallet balance, and it can only be
 * changed while the machine is not spinning. The preset buttons and the hold-to-raise arrow both
 * show a not-enough-money popup once the bet already equals the whole balance.
 */
using Zenject;
using UnityEngine;

namespace MiniGames.Slots
{
    public class SlotsBet : AbstractIntArrowPicker
    {
        [Inject] private readonly PopupManager _popupManager;
        [Inject] private readonly UserData.UserWalletService _userWalletService;
        [Inject] private readonly SlotsGameController _slotsGameController;

        protected override int _defaultValue => 0;
        protected override int _minValue => 0;
        protected override int _maxValue => _userWalletService.Money;

        protected override bool _isAvailable => _slotsGameController.IsSpined == false;

        /// <summary>
        /// Passes the line through (0, 0.5) and (3, 0.01) to the base picker as its tick rate.
        /// </summary>
        protected override EquationOfLine _tickUpdateRate => new EquationOfLine(new Vector2(0f, 0.5f), new Vector2(3f, 0.01f));

        /// <summary>
        /// Sets the bet to zero directly, without the balance check.
        /// </summary>
        public void BetZeroButtonAction()
        {
            Value = 0;
        }

        public void BetMaxButtonAction()
        {
            SetBetValue(_userWalletService.Money);
        }

        /// <summary>
        /// Pressing raise with the bet already at the full balance shows the popup and does not
        /// start the held increment.
        /// </summary>
        protected override void ValueUpOnDown()
        {
            if (!_isAvailable) return;
            
            if (Value == _userWalletService.Money)
            {
                _popupManager.ShowPopup(PopupId.NotEnoughMoney);
                return;
            }

            ResetTimer();
            _valueUpPressed = true;
        }

        public void BetUpBy(int value)
        {
            SetBetValue(Value + value);
        }

        /// <summary>
        /// The check looks at the current bet, not the requested one. The popup only appears when
        /// the bet already equals the balance.
        /// </summary>
        private void SetBetValue(int bet)
        {
            if (Value == _userWalletService.Money)
            {
                _popupManager.ShowPopup(PopupId.NotEnoughMoney);
                return;
            }
            
            Value = bet;
        }
    }
}
