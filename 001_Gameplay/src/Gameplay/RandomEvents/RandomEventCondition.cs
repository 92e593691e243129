/*
 * Pairs a random event type and id with a cooldown and an availability predicate. The injected
 * service field means instances must be created through the Zenject container.
 */
using Zenject;

namespace Gameplay.RandomEvents
{
    public class RandomEventCondition
    {
        public delegate bool IsRandomEventAvailable();

        [Inject]
        private readonly RandomEventsService _randomEventsService;

        private readonly IsRandomEventAvailable _isAvailable;

        public RandomEventType RandomEventType { get; }
        public string Id { get; }
        public int Cooldown { get; }

        public RandomEventCondition(RandomEventType randomEventType, string id, int cooldown, IsRandomEventAvailable isAvailable)
        {
            RandomEventType = randomEventType;
            Id = id;
            Cooldown = cooldown;

            _isAvailable = isAvailable;
        }

        public bool IsAvailable()
        {
            // The predicate runs first; the cooldown lookup happens only when it returns true.
            return _isAvailable() && !_randomEventsService.IsRandomEventOnCooldown(RandomEventType, Id);
        }
    }
}
