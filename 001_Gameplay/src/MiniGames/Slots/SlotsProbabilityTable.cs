/*
 * Maps a probability value to a slots outcome: three symbols and a payout coefficient. Each
 * combination owns one band of values, from 0 to 54.805 along the probability axis. The first band
 * containing the value decides the symbols, and any slots left over are filled with symbols
 * outside that combination. A value outside every band is a loss, with coefficient 0 and three
 * non-paying symbols. The symbols come back shuffled into random order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiniGames.Slots
{
    public class SlotsProbabilityTable
    {
        private readonly List<SlotsValue> _slotsValues;
        private readonly List<SlotsCombination> _slotsCombinations;

        public SlotsProbabilityTable()
        {
            _slotsValues = new List<SlotsValue>()
            {
                SlotsValue.Cherry,
                SlotsValue.Lemon,
                SlotsValue.Bell,
                SlotsValue.Bar1,
                SlotsValue.Bar2,
                SlotsValue.Bar3,
                SlotsValue.Seven
            };

            // Each entry gives its symbols, its coefficient and the two ends of its band. Narrower
            // bands pay more: Cherry pair 0–30 pays 0.5, three Sevens 54.8–54.805 pays 5000.
            _slotsCombinations = new List<SlotsCombination>()
            {
                new SlotsCombination(
                    new List<SlotsValue>() { SlotsValue.Cherry, SlotsValue.Cherry }, 0.5f, 0, 30f),
                new SlotsCombination(
                    new List<SlotsValue>() { SlotsValue.Cherry, SlotsValue.Cherry, SlotsValue.Cherry }, 2f, 30, 46f),
                new SlotsCombination(
                    new List<SlotsValue>() { SlotsValue.Lemon, SlotsValue.Lemon, SlotsValue.Lemon }, 5f, 46, 53f),
                new SlotsCombination(
                    new List<SlotsValue>() { SlotsValue.Bell, SlotsValue.Bell, SlotsValue.Bell }, 25f, 53, 54f),
                new SlotsCombination(
                    new List<SlotsValue>() { SlotsValue.Bar1, SlotsValue.Bar2, SlotsValue.Bar3 }, 50f, 54f, 54.5f),
                new SlotsCombination(
                    new List<SlotsValue>() { SlotsValue.Bar1, SlotsValue.Bar1, SlotsValue.Bar1 }, 100f, 54.5f, 54.7f),
                new SlotsCombination(
                    new List<SlotsValue>() { SlotsValue.Bar2, SlotsValue.Bar2, SlotsValue.Bar2 }, 200f, 54.7f, 54.78f),
                new SlotsCombination(
                    new List<SlotsValue>() { SlotsValue.Bar3, SlotsValue.Bar3, SlotsValue.Bar3 }, 750f, 54.78f, 54.8f),
                new SlotsCombination(
                    new List<SlotsValue>() { SlotsValue.Seven, SlotsValue.Seven, SlotsValue.Seven }, 5000f, 54.8f,
                    54.805f)
            };
        }

        public SlotsProbabilityValue GetCombination(float probability)
        {
            var newCombination = _slotsCombinations.FirstOrDefault(a => a.IsInRange(probability));

            var preValues = newCombination == null
                ? new List<SlotsValue>()
                : new List<SlotsValue>(newCombination.Values);

            var coef = newCombination == null ? 0 : newCombination.Coef;

            // Fillers are drawn with RemoveRandomItem from this list, which excludes every symbol
            // of the combination. Example: a Cherry pair gets a non-Cherry third symbol, so it
            // cannot turn into three Cherries.
            var otherValues = _slotsValues.Where(a => preValues.Contains(a) == false).ToList();

            while (preValues.Count < 3)
            {
                preValues.Add(otherValues.RemoveRandomItem());
            }

            // A loss must not show a paying combination (three different symbols can make the bars).
            if (newCombination == null && _slotsCombinations.Any(a => a.Values.OrderBy(v => v).SequenceEqual(preValues.OrderBy(v => v))))
                return GetCombination(probability);

            // Orders by a random key for each item, so the winning symbols can land on any reels.
            Random rnd = new Random();
            var result = preValues.OrderBy(item => rnd.Next()).ToList();

            return new SlotsProbabilityValue(result, coef);
        }
    }
}
