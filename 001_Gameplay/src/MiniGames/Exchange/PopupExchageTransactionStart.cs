/*
 * Confirmation popup for a stock exchange transaction. At creation Zenject supplies the
 * transaction type, the current exchange value and a result callback, and these fill the localized
 * title and price. OpenTransaction then reads the amount from the deposit picker, hands a new
 * ExchangeTransaction to the callback and closes the popup.
 */
using Localization;
using TMPro;
using UnityEngine;
using Zenject;

namespace MiniGames.Exchange
{
    public class PopupExchageTransactionStart: PopupScreenWindow
    {
        [Inject]
        private readonly PopupManager _popupManager;
        
        [Inject]
        private readonly ILocalizationController _localizationController;

        [Inject]
        private readonly ExchangeGameController _gameController;
        
        [SerializeField]
        private TextMeshPro _titleLabel;
        
        [SerializeField]
        private TextMeshPro _priceLabel;
        
        [SerializeField]
        private PopupExchageDeposidValue _depositValue;
        
        private ExchangeTransactionType _transactionType;
        
        private ExchangeValue _currentValue;
        
        private System.Action<ExchangeTransaction> _callback;

        [Inject]
        private void InjectionParams(ExchangeTransactionType transactionType, ExchangeValue currentValue, System.Action<ExchangeTransaction> callback)
        {
            _transactionType = transactionType;
            _currentValue = currentValue;
            _callback = callback;
            
            // The title key ends with the transaction type's enum name.
            _titleLabel.text = _localizationController.GetText(string.Format("Popup.Stockexchange.Title.{0}", transactionType.ToString()));
            // The price is shown with four decimals, so a value of 1.5 reads 1.5000.
            _priceLabel.text = string.Format(_localizationController.GetText("Popup.Stockexchange.DescPrice"), currentValue.Value.ToString("0.0000"));
        }

        public void OpenTransaction()
        {
            // A zero deposit does nothing and leaves the popup open.
            if (_depositValue.Value <= 0)
                return;
            
            // The callback receives the transaction before the popup starts closing.
            _callback(new ExchangeTransaction(_transactionType, _currentValue, _depositValue.Value));

            _popupManager.ClosePopup(null);
        }
    }
}
