/*
 * Page of quick work actions that appear as career levels unlock them. GetActiveFastWork always
 * keeps actions whose type is None. It keeps Politics, ShowBusiness and StartUp actions only once
 * that activity's current level reaches their UnlockLevel. Actions of any other type are left out.
 */
using System.Linq;
using GameSettings;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class FastWorkActionsPage : AbstractActionPage
    {
        [Inject] private UserActivitiesService _userActivitiesService;

        public override int PageId => (int)ScreenWorkPageId.fastWork;

        public override void Init()
        {
            InitScreen(0, GetActiveFastWork());
        }

        /// <summary>
        /// Example: with Politics at level 3, a Politics action needing level 4 stays hidden until
        /// the next level-up.
        /// </summary>
        private System.Collections.Generic.List<GameSettings.LockOnActivityClickAction> GetActiveFastWork() =>
            _settings.FastWorkActionsList.Actions.Where(a => a.UserActivityType == UserActivityType.Politics && _userActivitiesService.GetActivityLevel(UserActivityType.Politics) >= a.UnlockLevel ||
                                                                a.UserActivityType == UserActivityType.ShowBusiness && _userActivitiesService.GetActivityLevel(UserActivityType.ShowBusiness) >= a.UnlockLevel ||
                                                                a.UserActivityType == UserActivityType.StartUp && _userActivitiesService.GetActivityLevel(UserActivityType.StartUp) >= a.UnlockLevel ||
                                                                a.UserActivityType == UserActivityType.None).ToList();

        protected override void OnShow(object[] args)
        {
            base.OnShow(args);

            var sourceActions = GetActiveFastWork();
            // Actions whose Id matches no existing panel are newly unlocked. They are added below
            // the current list instead of rebuilding it.
            var actionsToAdd = sourceActions.Where(a => Panels.FirstOrDefault(b => a.Id == (b as AbstractActionPanel).AbstractAction.Id) == null).ToList();

            if (actionsToAdd.IsNullOrEmpty())
                return;

            actionsToAdd.ForEach(InitPanel);
            RefreshScrollableAreaScale();

            // Jumping to 0 first gives the timed move to 1 a fixed starting point.
            SetScrollableAreaPos(0);
            
            SetScrollableAreaPos(1, 0.5f);
        }
    }
}
