/*
 * Integer picker for the exchange deposit, ranging from 0 up to the player's money, or up to a
 * fixed 1000 while the exchange tutorial runs.
 */
using Zenject;

using UnityEngine;

namespace MiniGames.Exchange
{
    public class PopupExchageDeposidValue : AbstractIntArrowPicker
    {
        [Inject]
        private readonly UserData.UserWorkService _userWorkService;
        
        [Inject]
        private readonly UserData.UserWalletService _userWalletService;
        
        [Inject]
        private readonly ExchangeGameController _exchangeGameController;

        protected override int _defaultValue => 0;

        protected override int _minValue => 0;

        protected override int _maxValue => _exchangeGameController.IsTutorialMode ? 1000 : _userWalletService.Money;

        protected override bool _isAvailable => true;

        /// <summary>
        /// Builds a new line through the points (0, 0.5) and (3, 0.01) for the base picker's tick
        /// rate each time it is read.
        /// </summary>
        protected override EquationOfLine _tickUpdateRate => new EquationOfLine(new Vector2(0, 0.5f), new Vector2(3, 0.01f));

        public void MaxClick()
        {
            Value = _exchangeGameController.IsTutorialMode ? 1000 : _maxValue;
        }
    }
}
