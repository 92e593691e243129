/*
 * One slots outcome: its values and a coefficient, chosen when a probability falls within its
 * half-open range.
 */
using System.Collections.Generic;

namespace MiniGames.Slots
{
    public class SlotsCombination
    {
        private float _minBorder;
        private float _maxBorder;
        
        public SlotsCombination(List<SlotsValue> values, float coef, float minBorder, float maxBorder)
        {
            Values = values;
            Coef = coef;
            _minBorder = minBorder;
            _maxBorder = maxBorder;
        }

        public List<SlotsValue> Values { get; private set; }
        public float Coef { get; private set; }

        public bool IsInRange(float probability)
        {
            // The range is [min, max): with 0–0.3 and 0.3–1, a roll of 0.3 matches only the
            // second, so adjacent ranges never both match.
            return probability >= _minBorder && probability < _maxBorder;
        }
    }
}
