/*
 * A click action that also carries an age, stored as given; its setter is open to subclasses.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace GameSettings
{
    public class LockOnAgeClickAction : AbstractClickAction
    {
        public LockOnAgeClickAction(string id, List<ActionEffect> effects, int age) : base(id, effects)
        {
            Age = age;
        }

        [JsonProperty]
        public int Age { get; protected set; }
    }
}
