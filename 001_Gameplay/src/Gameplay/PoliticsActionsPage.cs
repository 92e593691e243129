/*
 * Politics career page. Its actions come from the settings entry whose LevelId equals the current
 * level of _userActivityType.
 */
using System.Linq;

namespace Gameplay
{
    public class PoliticsActionsPage : AbstractUserActivityPage
    {
        public override int PageId => (int)ScreenActivitiesPageId.Politics;

        protected override System.Collections.Generic.List<GameSettings.AbstractAction> GetActions() 
            => _settings.PoliticsUserActivityActionsList.Actions.FirstOrDefault(a => a.LevelId == _userActivitiesService.GetActivityLevel(_userActivityType)).Actions.ToList();
    }
}
