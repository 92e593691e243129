/*
 * Pooled chart label that shows one time text.
 */
using TMPro;
using UnityEngine;

namespace MiniGames.Exchange
{
    public class ExchangeChartTimeLabel : MonoBehaviour
    {
        [SerializeField] TextMeshPro _timeLabel;

        public void SetLabel(string label)
        {
            _timeLabel.text = label;
        }
    }
}
