/*
 * One entry in the closed-deal history row. Its colour comes from whether the deal ended in the
 * player's favour, the sign and magnitude from the profit, and the arrow is flipped vertically for
 * Sell.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MiniGames.Exchange {
    public class ExchangeLog : MonoBehaviour {
        [SerializeField] private TextMeshPro _signLabel;
        [SerializeField] private TextMeshPro _profitLabel;
        [SerializeField] private tk2dBaseSprite _arrowSprite;

        private readonly Color PositiveColor = new Color(0.45f, 0.85f, 0.16f);
        private readonly Color NegativeColor = new Color(0.84f, 0.24f, 0.26f);

        public void SetProfit(ExchangeTransactionType transactionType, bool transactionState, int profit) {
            var color = transactionState ? PositiveColor : NegativeColor;
            _signLabel.color = color;
            _profitLabel.color = color;
            
            // A profit of −7 shows "-" and "7"; zero shows an empty sign and "0".
            _signLabel.text = profit > 0 ? "+" : profit < 0 ? "-" : string.Empty;
            _profitLabel.text = Mathf.Abs(profit).ToString();

            _arrowSprite.scale = new Vector3(1f, transactionType == ExchangeTransactionType.Buy ? 1f : -1f, 1f);
        }
    }
}
