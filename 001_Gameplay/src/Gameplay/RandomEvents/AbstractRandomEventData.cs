/*
 * Base for random event popup data: it pairs an event with its type for subclasses that build the
 * description text. Zenject fills the localization field after construction, so instances must
 * come from the container and the constructor cannot use it.
 */
using GameSettings;
using Localization;
using Zenject;

namespace Gameplay.RandomEvents
{
    public abstract class AbstractRandomEventData
    {
        [Inject]
        protected readonly ILocalizationController _localizationController;

        public RandomEventType RandomEventType { get; }

        public RandomEvent RandomEvent { get; }

        public abstract string GetDescriptionText();

        public AbstractRandomEventData(RandomEventType randomEventType, RandomEvent randomEvent)
        {
            RandomEventType = randomEventType;
            RandomEvent = randomEvent;
        }
    }
}
