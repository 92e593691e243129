/*
 * Panel for a multi-click action tied to an activity type. It keeps a button and a progress row of
 * ClicksCount dots in step with the user activities service. While enabled it listens for two
 * service events: a click on this action only redraws the dots, and any completion redraws the
 * whole panel. The state is Completed if the service marks the action done, Available if it is the
 * activity's current action, and Unavailable otherwise. A click is accepted only when Available
 * and TryAction succeeds.
 */
using SmartLocalization;
using TMPro;
using UserData;
using Zenject;
using GameSettings;
using Localization;
using UnityEngine;

namespace Gameplay
{
    public class ProgressiveActionPanel : AbstractClickActionPanel
    {
        [Inject] private readonly UserActivitiesService _userActivitiesService;
        [SerializeField] private TextMeshPro _descriptionLabel;
        [SerializeField] private TextMeshPro _energyCostLabel;
        [SerializeField] private tk2dBaseSprite _descIconSprite;
        [SerializeField] private tk2dBaseSprite _buttonActionSprite;
        [SerializeField] private TextMeshPro _buttonActionLabel;
        [SerializeField] private ActionPanelProgressView _progressView;
        [SerializeField] private GameObject _priceObj;
        [SerializeField] private GameObject _completedObj;
        private ProgressiveClickAction _progressiveClickAction => AbstractAction as ProgressiveClickAction;

        protected override void OnEnable ()
        {
            // Subscribing on enable and unsubscribing on disable keeps hidden panels from reacting
            // and avoids duplicate handlers.
            base.OnEnable ();
            _userActivitiesService.OnClickAction += ClickActionHandler;
            _userActivitiesService.OnCompleteAction += CompleteActionHandler;
        }

        protected override void OnDisable ()
        {
            base.OnDisable ();
            _userActivitiesService.OnClickAction -= ClickActionHandler;
            _userActivitiesService.OnCompleteAction -= CompleteActionHandler;
        }

        public override void RefreshEnergyCostLabel ()
        {
            _energyCostLabel.text = GetEnergyConst (_progressiveClickAction.Effects);
        }

        private void ClickActionHandler (UserActivityType activityType, string actionId)
        {
            // Clicks on other actions or other activity types are ignored, because only this
            // action's saved count matters to the dots.
            if (activityType != _activityType || actionId != _progressiveClickAction.Id)
            {
                return;
            }

            RefreshProgressView ();
        }

        private void CompleteActionHandler (UserActivityType activityType, string actionId)
        {
            // Arguments are not filtered. Completing any action can change which action is
            // current, and so change this panel's state.
            Refresh ();
        }

        protected override float InitInner ()
        {
            _descriptionLabel.text = GetActionDescriptionText ();
            InitEffects (_progressiveClickAction.Effects);
            // One dot per required click. The call must come before Refresh, which lights dots by
            // the saved count.
            _progressView.Init (_progressiveClickAction.ClicksCount);
            Refresh ();
            // Fixed offset returned to InitInner's caller.
            return 3.95f;
        }

        protected override void RefreshInner ()
        {
            base.RefreshInner ();

            switch (CurrentPanelState)
            {
                case ScreenPanelState.Unavailable:
                    _priceObj.SetActive (true);
                    _completedObj.SetActive (false);
                    // Relations actions show a sun icon and all other activities a necktie.
                    // Completed replaces either with a badge.
                    _descIconSprite.SetSprite (_activityType == UserActivityType.Relations ? "iconSun" : "iconNecktie");
                    _buttonActionSprite.SetSprite ("buttonGray");
                    // The collider is enabled only in the Available state.
                    Collider.enabled = false;
                    break;
                case ScreenPanelState.Available:
                    _priceObj.SetActive (true);
                    _completedObj.SetActive (false);
                    _descIconSprite.SetSprite (_activityType == UserActivityType.Relations ? "iconSun" : "iconNecktie");
                    _buttonActionSprite.SetSprite ("buttonBlue");
                    Collider.enabled = true;
                    break;
                case ScreenPanelState.Completed:
                    _priceObj.SetActive (false);
                    _completedObj.SetActive (true);
                    _descIconSprite.SetSprite ("iconBadge");
                    _buttonActionSprite.SetSprite ("buttonGreen");
                    Collider.enabled = false;
                    break;
            }

            // The label key is built from the state name, for example
            // "Career.ActionButton.Completed".
            _buttonActionLabel.text = _localization.GetText ($"Career.ActionButton.{CurrentPanelState.ToString ()}");
            RefreshProgressView ();
        }

        private void RefreshProgressView ()
        {
            // Lights as many dots as the service has saved clicks for this action.
            _progressView.Refresh (_userActivitiesService.GetActionSavedClicksCount (_activityType, _progressiveClickAction.Id));
        }

        protected override ScreenPanelState GetCurrentPanelState ()
        {
            // Completion is checked first, so a completed action never shows as Available even if
            // it is still the current id.
            if (_userActivitiesService.IsActionCompleted (_activityType, _progressiveClickAction.Id))
            {
                return ScreenPanelState.Completed;
            }

            if (_userActivitiesService.GetCurrentActionId (_activityType) == _progressiveClickAction.Id)
            {
                return ScreenPanelState.Available;
            }

            return ScreenPanelState.Unavailable;
        }

        protected override void ButtonAction ()
        {
            // Completion is checked again at click time, in case the cached state lags behind the
            // service.
            if (CurrentPanelState != ScreenPanelState.Available || _userActivitiesService.IsActionCompleted (_activityType, _progressiveClickAction.Id))
            {
                return;
            }

            // If TryAction fails, no click is recorded and no random event fires.
            if (!TryAction ())
            {
                return;
            }

            // The service raises OnClickAction from here, which redraws the progress dots through
            // ClickActionHandler.
            _userActivitiesService.ActionClick (_activityType, _progressiveClickAction.Id);
            RandomEventTrigger ();
        }
    }
}
