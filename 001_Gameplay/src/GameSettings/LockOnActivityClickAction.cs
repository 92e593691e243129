/*
 * A click action that also carries the user activity it is tied to and an unlock level, both
 * stored as given beside the inherited id and effects.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace GameSettings
{
    public class LockOnActivityClickAction : AbstractClickAction
    {
        public LockOnActivityClickAction(string id, List<ActionEffect> effects, UserActivityType userActivityType,
            int unlockLevel) :
            base(id, effects)
        {
            UserActivityType = userActivityType;
            UnlockLevel = unlockLevel;
        }

        [JsonProperty]
        public UserActivityType UserActivityType { get; private set; }
        [JsonProperty]
        public int UnlockLevel { get; private set; }
    }
}
