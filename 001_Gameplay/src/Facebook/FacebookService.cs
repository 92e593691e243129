/*
 * Wraps the Facebook SDK for initialization, login, confirmed logout and link sharing, and reports
 * results through the OnLogin, OnLogout and OnShareLink events. Initialize starts SDK init. When
 * the app comes back from pause, it activates the app again, or retries init if init never
 * completed. Login and sharing are asynchronous: the public methods return at once, and the
 * callbacks log through DebugMessage and then raise the events. Logout waits for the user to
 * confirm in a system dialog.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using GameSettings;
using UnityEngine;
using Zenject;

namespace Facebook
{
    public class FacebookService : MonoBehaviour, IInitializable
    {
        private const string ShareUri = "https://sharing-host.example/FacebookSharing.php?params={0}-{1}-{2}";

        private const string FacebookTag = "Facebook";

        [Inject]
        private readonly IDebugService _debugService;
        [Inject]
        private readonly Localization.ILocalizationController _localizationController;
        [Inject]
        private readonly ISystemDialogService _systemDialogService;

        /// <summary>
        /// Each event starts with an empty handler, so Invoke is never called on null even when
        /// nothing has subscribed.
        /// </summary>
        public event Action<bool> OnLogin = result => { };
        public event Action OnLogout = () => { };
        public event Action OnShareLink = () => { };

        public bool IsLoggedIn
        {
            get
            {
                return FB.IsLoggedIn;
            }
        }

        /// <summary>
        /// Read permissions requested at login.
        /// </summary>
        private readonly List<string> _permissions = new List<string>
        {
            "public_profile",
            "email"
        };

        public void Initialize()
        {
            DebugMessage("Init");
            FB.Init(InitCallback);
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            // Going into pause does nothing; only the return to the foreground activates or
            // initializes the SDK.
            if (pauseStatus)
            {
                return;
            }
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                FB.Init(InitCallback);
            }
        }

        private void InitCallback()
        {
            if (FB.IsInitialized)
            {
                DebugMessage("Init successes");
                FB.ActivateApp();
            }
            else
            {
                DebugMessage("Init failed");
            }
        }

        public void Login()
        {
            DebugMessage("Login start...");
            FB.LogInWithReadPermissions(_permissions, LoginCallback);
        }

        private void LoginCallback(ILoginResult result)
        {
            // Success is judged from the SDK's current login state, not from the result object.
            if (IsLoggedIn)
            {
                var accessToken = AccessToken.CurrentAccessToken;
                var permissions = string.Empty;
                foreach (var perrmission in accessToken.Permissions)
                {
                    // Joins permission names with commas; for example, public_profile then email
                    // gives "public_profile, email".
                    permissions += string.Format("{0}{1}", (string.IsNullOrEmpty(permissions) ? string.Empty : ", "), perrmission);
                }
                DebugMessage(string.Format("Login successes with user id: {0}\nPersmissions: {1}", accessToken.UserId, permissions));
                OnLogin.Invoke(true);
            }
            else
            {
                if (!string.IsNullOrEmpty(result.Error))
                {
                    DebugMessage(string.Format("Login failed with error: {0}", result.Error));
                }
                if (result.Cancelled)
                {
                    DebugMessage("Login cancelled");
                }
                // Both the error path and the cancel path end with OnLogin(false), so subscribers
                // learn of every failed attempt.
                OnLogin.Invoke(false);
            }
        }

        public void Logout()
        {
            var buttons = new List<MobileSystemDialogButton>
            {
                new MobileSystemDialogButton(
                    _localizationController.GetText("Facebook.Logout.Confirm.Yes"),
                         () =>
                         {
                             DebugMessage("Logout");
                             // Only the Yes button signs out and raises OnLogout; the No button
                             // has no action, so choosing it keeps the session.
                             FB.LogOut();
                             OnLogout.Invoke();
                         }),
                new MobileSystemDialogButton(
                    _localizationController.GetText("Facebook.Logout.Confirm.No"), null)
            };
            var systemDialog = new MobileSystemDialog(
                _localizationController.GetText("Common.Allert.Attention"),
                _localizationController.GetText("Facebook.Logout.Confirm"),
                    buttons, null);
            _systemDialogService.Show(systemDialog);
        }

        public void ShareLink(ShopGood shopGood)
        {
            // Sharing is skipped without notice when not logged in or when no good is given; no
            // callback or event follows.
            if (!IsLoggedIn || shopGood == null)
            {
                return;
            }
            // The share address is filled with the good's id, its goods type and the current
            // language code, in that order.
            var uri = string.Format(ShareUri, shopGood.Id, shopGood.GoodsType, _localizationController.CurrentLanguageCode);
            DebugMessage(string.Format("FeedShare started with uri: {0}", uri));
            FB.FeedShare(link: new Uri(uri), callback: ShareLinkCallback);
        }

        private void ShareLinkCallback(IShareResult result)
        {
            // Cancelled and failed shares return before OnShareLink, so the event fires only for
            // successful shares.
            if (result.Cancelled)
            {
                DebugMessage("ShareLink cancelled");
                return;
            }
            if (!string.IsNullOrEmpty(result.Error))
            {
                DebugMessage(string.Format("ShareLink failed with error: {0}", result.Error));
                return;
            }
            if (!string.IsNullOrEmpty(result.PostId))
            {
                DebugMessage(string.Format("ShareLink success with PostId: {0}", result.PostId));
            }
            else
            {
                DebugMessage("ShareLink success");
            }
            OnShareLink.Invoke();
        }

        public void DebugMessage(string message)
        {
            // All Facebook messages use one tag and one color in the debug log.
            _debugService.Log(FacebookTag, message, new Color(0.27f, 0.41f, 0.69f));
        }
    }
}
