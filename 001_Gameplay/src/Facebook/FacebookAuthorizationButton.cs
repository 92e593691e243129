/*
 * A toggle button for Facebook sign-in. After an internet check, a press logs out when signed in
 * and starts login otherwise. The background sprite shows the state: green when signed in, white
 * when not. It is redrawn in Awake and whenever the service reports a successful login or a
 * logout.
 */
using UnityEngine;
using Zenject;

namespace Facebook
{
    public class FacebookAuthorizationButton : AbstractButton
    {
        [Inject]
        private readonly IInternetConnection _internetConnection;
        [Inject]
        private readonly Localization.ILocalizationController _localizationController;
        [Inject]
        private readonly FacebookService _facebookService;

        [SerializeField]
        private tk2dBaseSprite _bgSprite;
        private readonly Color _loginedColor = new Color(0.55f, 0.77f, 0.29f);

        protected override void OnEnable()
        {
            base.OnEnable();
            // Subscriptions last from OnEnable to OnDisable, so a disabled button receives no
            // login or logout events.
            _facebookService.OnLogin += LoginHandler;
            _facebookService.OnLogout += LogoutHandler;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            _facebookService.OnLogin -= LoginHandler;
            _facebookService.OnLogout -= LogoutHandler;
        }

        protected override void Awake()
        {
            base.Awake();
            RefreshButton();
        }

        private void LoginHandler(bool result)
        {
            // A failed or cancelled login leaves the signed-in state unchanged, so there is
            // nothing to redraw.
            if (!result)
            {
                return;
            }
            RefreshButton();
        }

        private void LogoutHandler()
        {
            RefreshButton();
        }

        protected override void ButtonAction()
        {
            _internetConnection.CheckConnection(() =>
            {
                if (_facebookService.IsLoggedIn)
                {
                    // Logout only opens a confirmation dialog; the tint changes later, through
                    // LogoutHandler, and only if the user confirms.
                    _facebookService.Logout();
                }
                else
                {
                    _facebookService.Login();
                }
            }, null, LostInternetMessage.transition);
        }

        private void RefreshButton()
        {
            _bgSprite.color = (_facebookService.IsLoggedIn ? _loginedColor : Color.white);
        }
    }
}
