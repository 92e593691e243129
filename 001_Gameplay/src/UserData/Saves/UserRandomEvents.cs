/*
 * Holds the saved list of random-event cooldowns, which starts empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UserData.Saves
{
    public class UserRandomEvents
    {
        [JsonProperty]
        public List<RandomEventCooldown> RandomEventsCooldowns = new List<RandomEventCooldown>();
    }
}
