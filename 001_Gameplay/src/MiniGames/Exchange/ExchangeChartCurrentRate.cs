/*
 * Marker that sits at a given chart height and shows a rate with four decimals, e.g. 1.5 as
 * "1.5000".
 */
using TMPro;
using UnityEngine;

namespace MiniGames.Exchange
{
    public class ExchangeChartCurrentRate : MonoBehaviour
    {
        [SerializeField] TextMeshPro _currentRateLabel;

        public virtual void Refresh(float value, float pos)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, pos, transform.localPosition.z);
            _currentRateLabel.text = value.ToString("0.0000");
        }
    }
}
