/*
 * An action with a level id that groups nested actions typed as the AbstractAction base, so any
 * subclass fits; the given list is wrapped, not copied.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GameSettings
{
    public class LevelingAction : AbstractAction
    {
        public LevelingAction(string id, int levelId, List<AbstractAction> actions) : base(id)
        {
            LevelId = levelId;
            Actions = new ReadOnlyCollection<AbstractAction>(actions);
        }

        [JsonProperty]
        public int LevelId { get; private set; }

        [JsonProperty]
        public ReadOnlyCollection<AbstractAction> Actions { get; private set; }
    }
}
