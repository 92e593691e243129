/*
 * An action stating a requirement: a requirement type and the level needed of it, beside the
 * inherited id; values are stored as given.
 */
using Newtonsoft.Json;

namespace GameSettings
{
    public class RequirementAction : AbstractAction
    {
        public RequirementAction(string id, RequirementType requirementType, int requirementLevel) : base(id)
        {
            RequirementType = requirementType;
            RequirementLevel = requirementLevel;
        }

        [JsonProperty]
        public RequirementType RequirementType { get; private set; }

        [JsonProperty]
        public int RequirementLevel { get; private set; }
    }
}
