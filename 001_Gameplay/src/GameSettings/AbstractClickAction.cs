/*
 * Adds a read-only list of currency effects to an action; the given list is wrapped, not copied,
 * and its setter is open to subclasses.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GameSettings
{
    public abstract class AbstractClickAction : AbstractAction
    {
        public AbstractClickAction(string id, List<ActionEffect> effects) : base(id)
        {
            Effects = new ReadOnlyCollection<ActionEffect>(effects);
        }

        [JsonProperty]
        public ReadOnlyCollection<ActionEffect> Effects { get; protected set; }
    }
}
