/*
 * Holds a read-only, JSON-serialized list of actions of one type; the list passed in is wrapped,
 * not copied.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GameSettings
{
    public abstract class AbstactActionsList<T> where T : AbstractAction
    {
        public AbstactActionsList(List<T> actions)
        {
            Actions = new ReadOnlyCollection<T>(actions);
        }

        [JsonProperty]
        public ReadOnlyCollection<T> Actions { get; private set; }
    }
}
