/*
 * A click action that also carries a clicks count, stored as given with no range check.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace GameSettings
{
    public class ProgressiveClickAction : AbstractClickAction
    {
        public ProgressiveClickAction(string id, List<ActionEffect> effects, int clicksCount) : base(id, effects)
        {
            ClicksCount = clicksCount;
        }

        [JsonProperty]
        public int ClicksCount { get; private set; }
    }
}
