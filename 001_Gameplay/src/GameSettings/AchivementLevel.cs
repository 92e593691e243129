/*
 * One achievement level made of a step id, a count and a reward, all plain integers stored without
 * range checks.
 */
using Newtonsoft.Json;

namespace GameSettings
{
    public class AchivementLevel
    {
        public AchivementLevel(int stepId, int count, int reward)
        {
            StepId = stepId;
            Count = count;
            Reward = reward;
        }

        [JsonProperty]
        public int StepId { get; private set; }

        [JsonProperty]
        public int Count { get; private set; }

        [JsonProperty]
        public int Reward { get; private set; }
    }
}
