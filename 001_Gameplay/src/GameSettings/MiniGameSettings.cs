/*
 * Mini-game settings with no constructor: Json.NET fills the private setters with the id, session
 * cap, restore time in seconds and ads restore count.
 */
using Newtonsoft.Json;

namespace GameSettings
{
    public class MiniGameSettings
    {
        [JsonProperty]
        public MiniGameId MiniGameId { get; private set; }

        [JsonProperty]
        public int MaxGameSessionCount { get; private set; }

        [JsonProperty]
        public int RestoreTimeInSeconds { get; private set; }

        [JsonProperty]
        public int CountRestoredByAds { get; private set; }

    }
}
