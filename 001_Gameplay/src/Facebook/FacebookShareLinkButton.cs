using UnityEngine;
using Zenject;

namespace Facebook
{
    public class FacebookShareLinkButton : AbstractButton
    {
        [Inject]
        private readonly FacebookService _facebookService;
        [Inject]
        private readonly IInternetConnection _internetConnection;

        protected override void ButtonAction()
        {
            _internetConnection.CheckConnection(() =>
            {
                if (_facebookService.IsLoggedIn)
                {
                    _facebookService.ShareLink(null);
                }
            }, null, LostInternetMessage.transition);
        }
    }
}
