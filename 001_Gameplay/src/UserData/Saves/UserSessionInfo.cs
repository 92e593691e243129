/*
 * Stores per-session flags and counters. TutorialController reads and saves TutorialCompleted, and
 * it decides whether finishing a step moves the tutorial forward.
 */
using System;
using Newtonsoft.Json;

namespace UserData.Saves
{
    public class UserSessionInfo
    {
        [JsonProperty] public bool TutorialCompleted;
        [JsonProperty] public float EnergyTimer;
        [JsonProperty] public int DailyEntryCounter;
        [JsonProperty] public bool FacebookLogined;
        [JsonProperty] public bool FacebookShared;
        [JsonProperty] public int VisitCasinoPopupCounter;
        [JsonProperty] public DateTime LastDailyBonusReceivingTime;
    }
}
