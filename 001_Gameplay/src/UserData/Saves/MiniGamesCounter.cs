/*
 * Stores the saved count for one mini game and the times of its last change and last ad watch.
 * Both times stay DateTime.MinValue until set.
 */
using System;
using Newtonsoft.Json;

namespace UserData.Saves
{
    public  class MiniGamesCounter
    {
        [JsonProperty] public int Count;
        [JsonProperty] public DateTime LastChangeTime;
        [JsonProperty] public DateTime LastWatchAdsTime;

        public MiniGamesCounter(int count)
        {
            Count = count;
        }
    }
}
