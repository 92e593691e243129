/*
 * Stores saved progress for one progressive click action.
 */
using GameSettings;
using Newtonsoft.Json;
using UnityEngine;

namespace UserData.Saves
{
    public class UserProgressiveActionValue
    {
        [JsonProperty] public string Id { get; private set; }
        [JsonProperty] public int ClicksCount { get; set; }
        [JsonProperty] public int RandomEventStep { get; set; }

        public UserProgressiveActionValue(AbstractAction action)
        {
            // A null action leaves Id null and both counters at 0.
            if (action == null)
                return;
            Id = action.Id;
            ClicksCount = 0;
            // The action must be a ProgressiveClickAction. The exclusive upper bound picks a step
            // from 1 to ClicksCount - 1, so a ClicksCount of 5 gives a value from 1 to 4.
            RandomEventStep = Random.Range(1, (action as ProgressiveClickAction).ClicksCount);
        }
    }
}
