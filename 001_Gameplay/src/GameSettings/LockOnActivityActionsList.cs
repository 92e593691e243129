/*
 * Concrete action list whose items are LockOnActivityClickAction; it only passes the list to the
 * base.
 */
using System.Collections.Generic;

namespace GameSettings
{
    public class LockOnActivityActionsList : AbstactActionsList<LockOnActivityClickAction>
    {
        public LockOnActivityActionsList(List<LockOnActivityClickAction> actions) : base(actions) { }
    }
}
