/*
 * Stores whether the player has received one achievement level, identified by its step id.
 */
using Newtonsoft.Json;

namespace UserData.Saves
{
    public class UserAchivementLevel
    {
        [JsonProperty] public int StepId { get; private set; }
        [JsonProperty] public bool IsReceived;

        public UserAchivementLevel(int stepId)
        {
            StepId = stepId;
        }
    }
}
