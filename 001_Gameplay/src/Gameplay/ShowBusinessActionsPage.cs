/*
 * Supplies the show-business activity page with the actions configured for the current activity
 * level.
 */
namespace Gameplay
{
    using System.Collections.Generic;
    using System.Linq;
    using GameSettings;
    
    public class ShowBusinessActionsPage : AbstractUserActivityPage
    {
        public override int PageId => (int)ScreenActivitiesPageId.ShowBusiness;

        /// <summary>
        /// GetActivityLevel runs per entry until the first matching LevelId; ToList returns a new
        /// list.
        /// </summary>
        protected override List<AbstractAction> GetActions() 
            => _settings.ShowBusinessUserActivityActionsList.Actions.FirstOrDefault(a => a.LevelId == _userActivitiesService.GetActivityLevel(_userActivityType)).Actions.ToList();
    }
}
