/*
 * Concrete action list whose items are LevelingAction; it passes the list to the base.
 */
using System.Collections.Generic;

namespace GameSettings
{
    public class UserActivityActionsList : AbstactActionsList<LevelingAction>
    {
        public UserActivityActionsList(List<LevelingAction> actions) : base(actions) { }
    }
}
