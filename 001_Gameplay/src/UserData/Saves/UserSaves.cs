/*
 * Forms the root of the saved user data written to JSON. It gathers session info, personality,
 * wallet, activities, work, mini games, achievements, random events and equipment. The first three
 * have public setters. The others have private setters, so only deserialization fills them.
 */
using System;
using GameSettings;
using Newtonsoft.Json;

namespace UserData.Saves
{
    public class UserSaves
    {
        [JsonProperty] 
        public DateTime LastUpdatedTime { get; set; }
        
        [JsonProperty] 
        public UserSessionInfo UserSessionInfo { get; set; }
        
        [JsonProperty] 
        public UserPersonality UserPersonality { get; set; }

        [JsonProperty] 
        public UserWallet UserWallet { get; private set; }

        [JsonProperty]
        public UserActivities UserActivities { get; private set; }

        [JsonProperty]
        public UserWork UserWork { get; private set; }

        [JsonProperty] public MiniGamesValues MiniGamesValues { get; private set; }

        [JsonProperty] 
        public UserAchivements UserAchivements { get; private set; }
        
        [JsonProperty]
        public UserRandomEvents UserRandomEvents { get; private set; }
        
        [JsonProperty]
        public UserEquipment UserEquipment { get; private set; }
    }
}
