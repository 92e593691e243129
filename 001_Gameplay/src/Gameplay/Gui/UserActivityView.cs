/*
 * Button showing the player's level in one activity chosen in the inspector. The label is
 * refreshed on Start and whenever that activity levels up. Clicking opens the activities screen on
 * the page also chosen in the inspector.
 */
using UnityEngine;
using Zenject;

namespace Gameplay.Gui
{
    public class UserActivityView : AbstactView
    {
        #region Zenject

        [Inject]
        private readonly UserActivitiesService _userActivitiesService;

        [Inject]
        private readonly GameplaySceneController _sceneController;
        #endregion

        #region SerializeField

        /// <summary>
        /// Inspector-selected activity whose level this view shows and whose level-ups it reacts
        /// to.
        /// </summary>
        [SerializeField]
        private UserActivityType _userActivityType;
        /// <summary>
        /// Page of the activities screen to open when clicked; cast to int for the scene
        /// controller.
        /// </summary>
        [SerializeField]
        private ScreenActivitiesPageId _pageId;
        #endregion

        #region MonoBehaviour

        protected override void OnEnable()
        {
            // The base calls stay in place so the button behaviour from AbstractButton keeps
            // working alongside the extra subscription.
            base.OnEnable();

            _userActivitiesService.OnLevelUp += LevelUpHandler;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            _userActivitiesService.OnLevelUp -= LevelUpHandler;
        }

        private void Start()
        {
            Refresh();
        }

        #endregion

        #region UserActivityView

        private void LevelUpHandler(UserActivityType activityType)
        {
            // Level-ups of other activities are ignored, so each view refreshes only for its own
            // type.
            if (_userActivityType != activityType)
            {
                return;	
            }
            
            Refresh();
        }

        private void Refresh()
        {
            // Writes the plain level number, ignoring the captured format string.
            SetLabel(_userActivitiesService.GetActivityLevel(_userActivityType).ToString());
        }
        
        protected override void ButtonAction()
        {
            _sceneController.ShowScreen(ScreenId.activities, (int)_pageId);
        }

        #endregion
    }
}
