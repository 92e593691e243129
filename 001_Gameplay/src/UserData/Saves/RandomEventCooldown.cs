/*
 * Stores the saved cooldown for one random event, identified by its type and string id. Counter is
 * the only member with a public setter.
 */
using Gameplay.RandomEvents;
using Newtonsoft.Json;

namespace UserData.Saves
{
    public class RandomEventCooldown
    {
        [JsonProperty] public RandomEventType RandomEventType { get; private set; }
        [JsonProperty] public string Id { get; private set; }
        [JsonProperty] public int Counter { get; set; }

        public RandomEventCooldown(RandomEventType randomEventType, string id, int counter)
        {
            RandomEventType = randomEventType;
            Id = id;
            Counter = counter;
        }
    }
}
