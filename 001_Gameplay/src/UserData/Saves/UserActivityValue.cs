/*
 * Stores an activity's current level and its saved action values, kept in a read-only list.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace UserData.Saves
{
    public class UserActivityValue
    {
        
        [JsonProperty] public int CurrentLevel { get; set; }
        [JsonProperty] public ReadOnlyCollection<UserProgressiveActionValue> Actions { get; set; }
    }
}
