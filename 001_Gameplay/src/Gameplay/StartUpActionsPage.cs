/*
 * Supplies the start-up activity page with the actions configured for the current activity level.
 */
namespace Gameplay
{
    using System.Collections.Generic;
    using System.Linq;
    using GameSettings;
    
    public class StartUpActionsPage : AbstractUserActivityPage
    {
        public override int PageId => (int)ScreenActivitiesPageId.StartUp;

        /// <summary>
        /// GetActivityLevel runs per entry until the first matching LevelId; ToList returns a new
        /// list.
        /// </summary>
        protected override List<AbstractAction> GetActions() 
            => _settings.StartUpUserActivityActionsList.Actions.FirstOrDefault(a => a.LevelId == _userActivitiesService.GetActivityLevel(_userActivityType)).Actions.ToList();
    }
}
