/*
 * Converts real-time seconds per chart day and per deal into a tick interval and a deal length in
 * ticks, with a day fixed at 433 chart points.
 */
using UnityEngine;

namespace MiniGames.Exchange {
    public class ExchangeSettigns {
        public const int DayDotCount = 433;

        public ExchangeSettigns(float dayInRealTimeSeconds, float transactionInRealTimeSeconds) {
            DayInRealTimeSeconds = dayInRealTimeSeconds;
            TransactionInRealTimeSeconds = transactionInRealTimeSeconds;
        }

        public float DayInRealTimeSeconds { get; private set; }
        public float TransactionInRealTimeSeconds { get; private set; }
        public float TimeTickRate => DayInRealTimeSeconds / DayDotCount;
        /// <summary>
        /// Example: 15 s per day gives a tick of 15/433 ≈ 0.0346 s, so a 15 s deal lasts
        /// round(15/0.0346) = 433 ticks.
        /// </summary>
        public int TransactionDotCount => Mathf.RoundToInt(TransactionInRealTimeSeconds / TimeTickRate);
    }
}
