/*
 * Popup shown when an activity reaches a new level. Zenject passes the activity type at creation.
 * The popup reads the current level, checks the settings for a work that unlocks at exactly that
 * level, and from that chooses the one-button or two-button layout, the sprite, the level text and
 * the description. TransitionToWorks closes the popup and opens the work screen on the page that
 * matches the activity.
 */
using System.Linq;
using GameSettings;
using Gameplay;
using Localization;
using TMPro;
using UnityEngine;
using Zenject;

namespace Popups
{
    public class ActivityNewLevelPopup: PopupScreenWindow
    {
        [Inject]
        private readonly GameSettings.Settings _settings;
        [Inject]
        private readonly UserActivitiesService _userActivitiesService;
        [Inject]
        private readonly PopupManager _popupManager;
        [Inject]
        private readonly GameplaySceneController _sceneController;
        [Inject]
        private readonly ILocalizationController _localizationController;

        [SerializeField] 
        private tk2dSprite _activitySprite;

        [SerializeField] 
        private TextMeshPro _descLabel;

        [SerializeField] 
        private TextMeshPro _activityLevelLabel;

        [SerializeField]
        private GameObject _oneButtonsObj;

        [SerializeField]
        private GameObject _twoButtonsObj;
        
        private UserActivityType _activityType;
        
        [Inject]
        private void InjectionParams(UserActivityType activityType)
        {
            _activityType = activityType;
            var activityLevel = _userActivitiesService.GetActivityLevel(_activityType);
            // A new job counts only when a work's unlock level equals the current level, so a work
            // unlocked at level 5 is announced at level 5 and not at 6.
            var isJobAvailable = GetIsNewJobAvailable(_activityType, activityLevel);

            _oneButtonsObj.SetActive(!isJobAvailable);
            _twoButtonsObj.SetActive(isJobAvailable);

            // The sprite name and the per-activity description key both end with the activity
            // enum's name.
            _activitySprite.SetSprite(string.Format("iconJobBig{0}",activityType.ToString()));

            _activityLevelLabel.text = activityLevel.ToString();
            
            // The common text takes the activity description as its first argument. Its second
            // argument is the new-work text, or an empty string when no work unlocks.
            _descLabel.text = string.Format
            (
                _localizationController.GetText("Popup.ActivityNextLevel.FrameInfo.Common"),
                _localizationController.GetText(string.Format("Popup.ActivityNextLevel.FrameInfo.{0}",activityType.ToString())),
                isJobAvailable ? _localizationController.GetText("Popup.ActivityNextLevel.FrameInfo.NewWork") : string.Empty
            );
        }

        private bool GetIsNewJobAvailable(UserActivityType activityType, int activityLevel)
        {
            return _settings.WorksSettings.Works.Any(a => a.UserActivityType == activityType && a.UnlockLevel == activityLevel);
        }
        
        public void TransitionToWorks()
        {
            _popupManager.ClosePopup(() =>
            {
                // The work screen is shown only after the popup has closed, through the close
                // callback.
                _sceneController.ShowScreen(ScreenId.work, (int)GetWorkPageId());
            });
        }

        private ScreenWorkPageId GetWorkPageId()
        {
            switch (_activityType)
            {
                case UserActivityType.Politics:
                    return ScreenWorkPageId.Politics;
                
                case UserActivityType.ShowBusiness:
                    return ScreenWorkPageId.ShowBusiness;
                
                case UserActivityType.StartUp:
                    return ScreenWorkPageId.StartUp;
                
                // Activities without a page of their own open the fastWork page.
                default:
                    return ScreenWorkPageId.fastWork;
            }
        }
    }
}
