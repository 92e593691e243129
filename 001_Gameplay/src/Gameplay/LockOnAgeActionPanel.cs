/*
 * Simple action panel that unlocks once the user's age reaches the action's required age, and
 * shows a localized unlock-year message until then.
 */
using TMPro;
using GameSettings;
using Localization;

namespace Gameplay
{
    public class LockOnAgeActionPanel : AbstractSimpleActionPanel
    {
        [Zenject.Inject] private readonly ILocalizationController _localizationController;
        private LockOnAgeClickAction _lockOnAgeClickAction => AbstractAction as LockOnAgeClickAction;
        protected override float _panelOffset => 3.43f;

        protected override void RefreshInner ()
        {
            base.RefreshInner ();
            // Exactly one of the two roots is visible, matching the state computed in
            // GetCurrentPanelState.
            _unavailableRoot.SetActive (CurrentPanelState == ScreenPanelState.Unavailable);
            _availableRoot.SetActive (CurrentPanelState == ScreenPanelState.Available);
        }

        protected override ScreenPanelState GetCurrentPanelState ()
        {
            // The comparison is inclusive. With a required age of 18, a user aged 17 sees
            // Unavailable and a user aged 18 sees Available.
            return _lockOnAgeClickAction.Age <= _userPersonalityService.Age ? ScreenPanelState.Available : ScreenPanelState.Unavailable;
        }

        protected override void ButtonAction ()
        {
            // Clicks while locked are ignored, so no base action or cost runs.
            if (CurrentPanelState == ScreenPanelState.Available)
                base.ButtonAction ();
        }

        protected override void SetRequirementLabel ()
        {
            // The localized format string receives the required age as its first argument.
            _requirementLabel.text = string.Format (_localizationController.GetText ("HealthHappiness.UnlockYear"), _lockOnAgeClickAction.Age);
        }
    }
}
