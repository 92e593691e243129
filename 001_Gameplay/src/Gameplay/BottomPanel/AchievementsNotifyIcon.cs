/*
 * Badge that lights up while any achievement reward waits to be collected. It recomputes its state
 * whenever an achievement becomes ready or a reward is received. It ignores which achievement
 * changed and asks the service for the overall state.
 */
using Zenject;
using GameSettings;
using UserData;

namespace Gameplay.BottomPanel
{
    public class AchievementsNotifyIcon : AbstractNotifyIcon
    {
        [Inject]
        private readonly AchivementsService _achivementsService;

        #region MonoBehaviour

        private void OnEnable()
        {
            _achivementsService.OnAchivementReadyToReceive += AchivementRefresHandler;
            _achivementsService.OnAchivementRewardReceived += AchivementRefresHandler;
        }

        private void OnDisable()
        {
            _achivementsService.OnAchivementReadyToReceive -= AchivementRefresHandler;
            _achivementsService.OnAchivementRewardReceived -= AchivementRefresHandler;
        }

        #endregion

        #region AchievementsNotifyIcon

        /// <summary>
        /// The id is ignored, because one ready or one collected reward can change the overall
        /// "anything to deliver" answer.
        /// </summary>
        private void AchivementRefresHandler(AchivementId achivementId)
        {
            Refresh();
        }

        protected override bool GetCurrentState()
        {
            // Visible while the achievements service reports at least one reward ready for
            // delivery.
            return _achivementsService.ExistsForDelivery();
        }

        #endregion
    }
}
