/*
 * Badge that lights up while a better job than the current one is available. It refreshes when the
 * player's work changes, and when any activity other than Relations levels up.
 */
using Zenject;
using UserData;

namespace Gameplay.BottomPanel
{
    public class WorkNotifyIcon : AbstractNotifyIcon
    {
        [Inject]
        private readonly UserData.UserWorkService _userWorkService;
        [Inject]
        private readonly UserActivitiesService _userActivitiesService;

        #region MonoBehaviour

        private void OnEnable()
        {
            _userWorkService.OnChangeWork += ChangeWorkHandler;
            _userActivitiesService.OnLevelUp += ActivitiesLevelUpHandler;
        }

        private void OnDisable()
        {
            _userWorkService.OnChangeWork -= ChangeWorkHandler;
            _userActivitiesService.OnLevelUp -= ActivitiesLevelUpHandler;
        }

        #endregion

        #region WorkNotifyIcon

        private void ChangeWorkHandler()
        {
            Refresh();
        }

        private void ActivitiesLevelUpHandler(UserActivityType userActivityType)
        {
            // Relations level-ups are skipped here; every other activity type triggers a re-check
            // of available work.
            if (userActivityType == UserActivityType.Relations)
            {
                return;
            }

            Refresh();
        }

        protected override bool GetCurrentState()
        {
            // Visible while the work service reports that the best work is available.
            return _userWorkService.BestWorkAvailable();
        }

        #endregion
    }
}
