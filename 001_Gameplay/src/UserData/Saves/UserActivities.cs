/*
 * Stores saved progress for four activities. Their setters are private, so only deserialization
 * fills them.
 */
using UserData.Saves;
using Newtonsoft.Json;

namespace UserData.Saves
{
    public class UserActivities
    {
        [JsonProperty] public UserActivityValue Relations { get; private set; }
        [JsonProperty] public UserActivityValue Politics { get; private set; }
        [JsonProperty] public UserActivityValue StartUp { get; private set; }
        [JsonProperty] public UserActivityValue ShowBusiness { get; private set; }
    }
}
