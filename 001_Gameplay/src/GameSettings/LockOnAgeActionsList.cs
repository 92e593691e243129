/*
 * Concrete action list of LockOnAgeClickAction items; the list goes straight to the base.
 */
using System.Collections.Generic;

namespace GameSettings
{
    public class LockOnAgeActionsList : AbstactActionsList<LockOnAgeClickAction>
    {
        public LockOnAgeActionsList(List<LockOnAgeClickAction> actions) : base(actions) { }
    }
}
