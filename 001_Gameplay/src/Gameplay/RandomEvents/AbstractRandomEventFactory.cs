/*
 * Picks one random event from conditions a subclass supplies: it keeps conditions whose predicate
 * holds and that are off cooldown, draws one, finds the configured StartGame event with that id,
 * puts the pair on cooldown and returns the event.
 */
using System.Collections.Generic;
using System.Linq;
using GameSettings;
using UserData;
using Zenject;

namespace Gameplay.RandomEvents
{
    public abstract class AbstractRandomEventFactory
    {
        [Inject]
        protected readonly DiContainer _diContainer;
        [Inject]
        private readonly Settings _settings;
        [Inject]
        private readonly RandomEventsService _randomEventsService;

        protected abstract List<RandomEventCondition> GetRandomEventsConditions();

        public RandomEvent GetRandomEvent()
        {
            var randomEventCondition = GetRandomEventsConditions()
                .Where(a => a.IsAvailable())
                .ToList()
                .GetRandomItem();

            if (randomEventCondition == null) return null;

            var randomEvent = _settings.RandomEventsSettings.RandomEvents
                .FirstOrDefault(a => a.Type == RandomEventType.StartGame && a.Id == randomEventCondition.Id);

            if (randomEvent == null) return null;

            // Cooldown is set only after an event is found, so a condition whose id has no
            // configured event never enters cooldown.
            _randomEventsService.SetRandomEventToCooldown(randomEventCondition.RandomEventType, randomEventCondition.Id,
                randomEventCondition.Cooldown);

            return randomEvent;
        }
    }
}
