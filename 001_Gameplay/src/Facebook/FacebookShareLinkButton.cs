/*
 * A share button that, after an internet check and only while signed in, shares a randomly chosen
 * transport good through the Facebook service.
 */
using System.Linq;
using GameSettings;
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
        [Inject]
        private readonly Settings _settings;

        protected override void ButtonAction()
        {
            _internetConnection.CheckConnection(() =>
            {
                if (_facebookService.IsLoggedIn)
                {
                    // Picks among goods whose type is Transport; ShareLink itself returns if the
                    // pick is null.
                    _facebookService.ShareLink(_settings.ShopGoodsSettings.Goods.Where(a => a.GoodsType == ShopGoodsType.Transport).ToList().GetRandomItem());
                }
            }, null, LostInternetMessage.transition);
        }
    }
}
