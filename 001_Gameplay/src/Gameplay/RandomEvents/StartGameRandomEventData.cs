/*
 * Description data for start-game events: the text is looked up under "RandomEvent.StartGame."
 * plus the event id, so id "12" reads the key "RandomEvent.StartGame.12".
 */
using GameSettings;
using Zenject;

namespace Gameplay.RandomEvents
{
    public class StartGameRandomEventData : AbstractRandomEventData
    {
        private const string LocalizationKeyFormat = "RandomEvent.StartGame.{0}";

        public StartGameRandomEventData(RandomEventType randomEventType, RandomEvent randomEvent)
            : base(randomEventType, randomEvent)
        { }

        public override string GetDescriptionText()
        {   
            string key = string.Format(LocalizationKeyFormat, RandomEvent.Id);

            return string.IsNullOrEmpty(key) ? string.Empty : _localizationController.GetText(key);
        }
    }
}
