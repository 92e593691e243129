/*
 * A button that shares a random transport good through the Facebook service, with no internet
 * check; ShareLink still refuses when not logged in.
 */
using System.Linq;
using GameSettings;
using UnityEngine;
using Zenject;

public class FeedShare : AbstractButton
{
    [Inject]
    private readonly Settings _settings;
    [Inject]
    private readonly Facebook.FacebookService _facebookService;

    protected override void ButtonAction()
    {
        var goods = _settings.ShopGoodsSettings.Goods.Where(a => a.GoodsType == ShopGoodsType.Transport)
            .ToList().GetRandomItem();
        // If there is no transport good to pick, nothing is shared.
        if (goods == null)
        {
            return;
        }
        _facebookService.ShareLink(goods);
    }
}
