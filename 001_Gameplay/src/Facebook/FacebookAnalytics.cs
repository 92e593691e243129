/*
 * Forwards game events to Facebook app-event analytics. Initialize subscribes to the ad controller
 * and the wallet service, and Dispose removes the same handlers, so the two must run as a pair in
 * the container's lifecycle. Rewarded ad views and shop purchases that are not in-app purchases
 * become events. Every event, including those sent by other callers, goes through LogEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using GameSettings;
using Zenject;

namespace Facebook
{
    public class FacebookAnalytics :
        IDisposable,
        IInitializable
    {
        /// <summary>
        /// Public parameter keys for other code that builds parameter dictionaries to pass to
        /// LogEvent.
        /// </summary>
        public const string ParametrContentID = "Content ID";
        public const string ParametrMiniGameId = "MinigameId";
        public const string ParametrMapBuildingId = "MapBuildingId";

        private const string ParameterItemId = "ItemId";

        [Inject] private readonly Settings _settings;
        [Inject] private readonly FacebookService _facebookService;
        [Inject] private readonly AdvertismentController _advertismentController;
        [Inject] private readonly InAppPurchasing.InAppController _inAppController;
        [Inject] private readonly InAppPurchasing.InAppDictionary _inAppDictionary;
        [Inject] private readonly UserData.UserWalletService _userWalletService;

        public void Initialize()
        {
            _advertismentController.OnShowed += AdsShowedHandler;
            _userWalletService.OnGoodsPurchased += GoodsPurchasedHandler;
        }

        public void Dispose()
        {
            _advertismentController.OnShowed -= AdsShowedHandler;
            _userWalletService.OnGoodsPurchased -= GoodsPurchasedHandler;
        }

        private void AdsShowedHandler(Advertisment.AdType adType)
        {
            // Only rewarded ads are logged, each as one SpentCredits event with a value of 1.
            if (adType != Advertisment.AdType.Rewarded)
            {
                return;
            }
            LogEvent(Facebook.Unity.AppEventName.SpentCredits, 1f);
        }

        private void GoodsPurchasedHandler(ShopGoodsType shopGoodsType, string id)
        {
            var shopGood = _settings.ShopGoodsSettings.Goods.FirstOrDefault(a => a.Id == id);
            // A purchase whose id is not in the shop settings, or one made as an in-app purchase,
            // produces no BuyItem event.
            if (shopGood == null || shopGood.ShopGoodsPurchaseType == ShopGoodsPurchaseType.inapp)
            {
                return;
            }
            var parametrs = new Dictionary<string, object>
            {
                {
                    ParameterItemId, shopGood.Id
                }
            };
            LogEvent("BuyItem", null, parametrs);
        }

        public void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            // Events raised before the SDK finishes initializing are dropped, not queued.
            if (!FB.IsInitialized)
            {
                return;
            }
            _facebookService.DebugMessage(string.Format("Log event = {0}", logEvent));
            FB.LogAppEvent(logEvent, valueToSum, parameters);
        }
    }
}
