/*
 * Shows the open deal's price, income and deposit as localized text. It subscribes to the
 * controller's tick and open/close events while enabled and unsubscribes when disabled. Awake runs
 * the closed handler so the labels start blank with a deposit of 0. Income is redrawn on every
 * tick and coloured by whether the deal is currently in the player's favour.
 */
using TMPro;
using UnityEngine;

namespace MiniGames.Exchange {
    public class ExchangeGui : BaseGuiController {
        /// <summary>
        /// Example: a profit of 12 in the player's favour renders as
        /// "&lt;b&gt;&lt;color=#72DA2A&gt;12 $&lt;/color&gt;&lt;/b&gt;".
        /// </summary>
        private const string IncomeFormatString = "<b><color=#{0}>{1} $</color></b>";
        private const string IncomePositiveColor = "72DA2A";
        private const string IncomeNegativeColor = "D63E42";

        [Zenject.Inject] private readonly Localization.ILocalizationController _localizationController;
        [Zenject.Inject] private readonly ExchangeGameController _gameController;

        [SerializeField] private TextMeshPro _priceLabel;
        [SerializeField] private TextMeshPro _incomeLabel;
        [SerializeField] private TextMeshPro _deposidLabel;

        private void OnEnable() {
            _gameController.OnTick += TickHandler;
            _gameController.OnTransactionOpened += TransactionOpenedHandler;
            _gameController.OnTransactionClosed += TransactionClosedHandler;
        }

        private void OnDisable() {
            _gameController.OnTick -= TickHandler;
            _gameController.OnTransactionOpened -= TransactionOpenedHandler;
            _gameController.OnTransactionClosed -= TransactionClosedHandler;
        }

        protected override void Awake() {
            base.Awake();
            TransactionClosedHandler();
        }

        /// <summary>
        /// With no deal open, the tick leaves the blank labels set by the closed handler untouched.
        /// </summary>
        private void TickHandler() {
            if (!_gameController.IsTransactionOpened) {
                return;
            }

            SetIncomeLabel(true, _gameController.GetTransactionProfit());
        }

        private void TransactionOpenedHandler() {
            SetPriceLabel(true, _gameController.Transaction.StartValue.Value);
            SetIncomeLabel(true, _gameController.GetTransactionProfit());
            SetDeposidLabel(_gameController.Transaction.Deposid);
        }

        private void TransactionClosedHandler() {
            SetPriceLabel(false, 0f);
            SetIncomeLabel(false, 0);
            SetDeposidLabel(0);
        }

        private void SetPriceLabel(bool active, float priceValue) {
            string value = string.Empty;

            if (active) {
                // The key ends in the enum name, e.g. "Minigame.Stockexchange.Opened.Buy". The
                // price is shown with four decimals, so 1.5 becomes "1.5000".
                var key =
                    $"Minigame.Stockexchange.Opened.{_gameController.Transaction.TransactionType}";
                value = string.Format(_localizationController.GetText(key),
                    priceValue.ToString("0.0000"));
            }

            // When inactive, the outer localized format is filled with an empty string rather than
            // being hidden.
            _priceLabel.text = string.Format(_localizationController.GetText("Minigame.Stockexchange.Opened"),
                value);
        }

        private void SetIncomeLabel(bool active, int value) {
            string incomeFormatted = string.Empty;

            // Colour follows GetTransactionState, not the sign of the value, so zero profit shows
            // green.
            if (active) {
                incomeFormatted = string.Format(IncomeFormatString,
                    _gameController.GetTransactionState() ? IncomePositiveColor : IncomeNegativeColor,
                    value.ToString());
            }

            _incomeLabel.text =
                string.Format(_localizationController.GetText("Minigame.Stockexchange.TransactionIncome"),
                    incomeFormatted);
        }

        private void SetDeposidLabel(int deposidValue) {
            _deposidLabel.text = string.Format(_localizationController.GetText("Minigame.Stockexchange.Deposit"),
                deposidValue.ToString());
        }
    }
}
