/*
 * Stores one achievement's saved progress. Counter is raised by AchivementCounter.Inc, and Levels
 * starts as an empty list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UserData.Saves;

namespace UserData.Saves
{
    public class UserAchivement
    {
        [JsonProperty] public AchivementId AchivementId { get; private set; }
        [JsonProperty] public int Counter;
        [JsonProperty] public List<UserAchivementLevel> Levels = new List<UserAchivementLevel>();
    }
}
