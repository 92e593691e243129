/*
 * An immutable result of one slots draw: the symbols for each reel in order, and the payout
 * coefficient.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MiniGames.Slots
{
    public class SlotsProbabilityValue
    {
        public SlotsProbabilityValue(List<SlotsValue> values, float coef)
        {
            // ReadOnlyCollection wraps the list passed in rather than copying it, so later changes
            // to that list show through Values.
            Values = new ReadOnlyCollection<SlotsValue>(values);
            Coef = coef;
        }

        public ReadOnlyCollection<SlotsValue> Values { get; private set; }
        public float Coef { get; private set; }
    }
}
