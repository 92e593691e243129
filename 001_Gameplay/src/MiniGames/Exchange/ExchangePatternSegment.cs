/*
 * One pattern step: the fraction of the pattern's duration it covers, its value offset, and a
 * DOTween Ease.
 */
using DG.Tweening;

namespace MiniGames.Exchange {
    public class ExchangePatternSegment {
        public ExchangePatternSegment(float partOfTime, float value, Ease ease) {
            PartOfTime = partOfTime;
            Value = value;
            Ease = ease;
        }

        public float PartOfTime { get; private set; }
        public float Value { get; private set; }
        public Ease Ease { get; private set; }
    }
}
