/*
 * Description data for events raised by user actions; the text comes from a localization key built
 * from the event type, id and optional variant.
 */
using GameSettings;
using Zenject;

namespace Gameplay.RandomEvents
{
    public class ActionRandomEventData : AbstractRandomEventData
    {
        private const string LocalizationKeySimpleFormat = "UserAction.{0}.{1}.RandomEvent{2}";
        private const string VariantFormat = ".{0}";

        [Inject]
        private readonly UserActivitiesService _userActivitiesService;

        public ActionRandomEventData(RandomEventType randomEventType, RandomEvent randomEvent) :
            base(randomEventType, randomEvent)
        { }

        public override string GetDescriptionText()
        {
            // An empty VariantId drops the suffix: type Energy, id "5", variant "2" gives
            // "UserAction.Energy.5.RandomEvent.2", and no variant gives
            // "UserAction.Energy.5.RandomEvent".
            string variant = string.IsNullOrEmpty(RandomEvent.VariantId) ? string.Empty : string.Format(VariantFormat, RandomEvent.VariantId);
            string key = string.Format(LocalizationKeySimpleFormat, RandomEventType.ToString(), RandomEvent.Id, variant);

            return string.IsNullOrEmpty(key) ? string.Empty : _localizationController.GetText(key);
        }
    }
}
