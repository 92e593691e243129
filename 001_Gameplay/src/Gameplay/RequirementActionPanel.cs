/*
 * Career panel for a requirement action, meaning a condition that moves the player on when met.
 * Init writes a description once, built from the requirement type and level. Every Refresh derives
 * the state from the activities service: completed, current, or not yet reached. It then switches
 * between the blue transition button and a green completed badge. Any completed action triggers a
 * refresh. Clicking an uncompleted panel opens the requirement screen through the scene
 * controller.
 */
using GameSettings;
using Localization;
using tk2dRuntime.TileMap;
using TMPro;
using UnityEngine;
using UserData;
using Zenject;
using Debug = UnityEngine.Debug;

namespace Gameplay
{
    public class RequirementActionPanel : AbstractActionPanel
    {
        private const string RequirementTypeFormat = "Shop.{0}.Class.{1}";

        [Inject] private readonly UserRequirementService _userRequirementService;
        [Inject] private readonly UserActivitiesService _userActivitiesService;
        [Inject] private readonly GameplaySceneController _sceneController;
        [Inject] private readonly ILocalizationController _localizationController;

        [SerializeField] private TextMeshPro _descriptionLabel;
        [SerializeField] private tk2dBaseSprite _descIconSprite;
        [SerializeField] private tk2dBaseSprite _buttonActionSprite;
        [SerializeField] private TextMeshPro _buttonActionLabel;
        [SerializeField] private GameObject _completedObj;

        /// <summary>
        /// This is null when the injected action is not a RequirementAction. Every use below
        /// dereferences it directly.
        /// </summary>
        private RequirementAction _requirementAction
        {
            get { return AbstractAction as RequirementAction; }
        }

        protected override void OnEnable ()
        {
            base.OnEnable ();
            _userActivitiesService.OnCompleteAction += CompleteActionHandler;
        }

        protected override void OnDisable ()
        {
            base.OnDisable ();
            _userActivitiesService.OnCompleteAction -= CompleteActionHandler;
        }
        
        private void CompleteActionHandler (UserActivityType activityType, string actionId)
        {
            // The activity type and id are ignored, so any completion refreshes every enabled
            // requirement panel.
            Refresh ();
        }

        protected override void RefreshInner ()
        {
           
            // Unavailable and Available look identical, and both leave the panel clickable.
            switch ( CurrentPanelState )
            {
                case ScreenPanelState.Unavailable:
                case ScreenPanelState.Available:
                    _completedObj.SetActive (false);
                    _descIconSprite.SetSprite ("iconNecktie");
                    _buttonActionSprite.SetSprite ("buttonBlue");
                    Collider.enabled = true;
                    _buttonActionLabel.text = _localizationController.GetText ("Career.ActionButton.Transition");
                    break;
                case ScreenPanelState.Completed:
                    _completedObj.SetActive (true);
                    _descIconSprite.SetSprite ("iconBadge");
                    _buttonActionSprite.SetSprite ("buttonGreen");
                    Collider.enabled = false;
                    _buttonActionLabel.text = _localizationController.GetText ("Career.ActionButton.Completed");
                    break;
            }
        }

        protected override float InitInner ()
        {
            SetDescriptionLabel ();
            Refresh ();
            // Init returns this fixed value to the caller.
            return 2.46f;
        }
        
        protected override ScreenPanelState GetCurrentPanelState ()
        {
            // Completion is tested first. An action that is both completed and current therefore
            // shows as Completed.
            return _userActivitiesService.IsActionCompleted (_activityType, _requirementAction.Id) ? ScreenPanelState.Completed :
                _userActivitiesService.GetCurrentActionId (_activityType) == _requirementAction.Id ? ScreenPanelState.Available : ScreenPanelState.Unavailable;
        }

        protected override void ButtonAction ()
        {
            // The stored state can be stale, so completion is also checked directly against the
            // service before the screen opens.
            if ( CurrentPanelState == ScreenPanelState.Completed ||
                 _userActivitiesService.IsActionCompleted (_activityType, _requirementAction.Id) )
                return;
            
            _sceneController.ShowRequirementScreen (_requirementAction);
        }

        private void SetDescriptionLabel ()
        {
            var descrText = string.Empty;
            // Pet and Relations have their own texts. Every other requirement type is treated as a
            // shop good described by class and level.
            if ( _requirementAction.RequirementType == RequirementType.Pet )
            {
                descrText = _localizationController.GetText ("Carreer.Requirement.Pet");
            }
            else if ( _requirementAction.RequirementType == RequirementType.Relations )
            {
                descrText = string.Format (_localizationController.GetText ("Carreer.Requirement.Relations"),
                    _requirementAction.RequirementLevel.ToString ());
            }
            else
            {
                var shopGoodName = _localizationController.GetText (string.Format ("Shop.{0}",
                    _requirementAction.RequirementType.ToString ()));

                // Level 5 gives class ceil(5/3) = 2 and remainder 5 % 3 = 2, which reads as class
                // 2, level 2. Level 3 gives class 1, and its remainder of 0 becomes 3.
                var levelDivided = Mathf.CeilToInt (_requirementAction.RequirementLevel / 3.0f); // 3 уровня товаров в одном классе 
                var levelRemainder = _requirementAction.RequirementLevel % 3;
                if ( levelRemainder == 0 ) // если например левел 3, то классы 3 уровня
                    levelRemainder = 3;
                var classLevel = _localizationController.GetText (string.Format (RequirementTypeFormat,
                    _requirementAction.RequirementType.ToString (), levelDivided.ToString ()));

                descrText = string.Format (_localizationController.GetText ("Carreer.Requirement.ShopGoods"),
                    shopGoodName, classLevel, levelRemainder.ToString ());
            }

            _descriptionLabel.text = descrText;
        }
    }
}
