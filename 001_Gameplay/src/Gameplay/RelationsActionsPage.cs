/*
 * Relations page. It shows the actions of the settings entry matching the current level of
 * _userActivityType.
 */
using System.Linq;

namespace Gameplay
{
    public class RelationsActionsPage : AbstractUserActivityPage
    {
        public override int PageId => 0;

        protected override System.Collections.Generic.List<GameSettings.AbstractAction> GetActions() 
            => _settings.RelationsUserActivityActionsList.Actions.FirstOrDefault(a => a.LevelId == _userActivitiesService.GetActivityLevel(_userActivityType)).Actions.ToList();
    }
}
