/*
 * The Google Play variant of the Unity IAP store, which adds the Google Play public key to the
 * purchase configuration. It rebuilds subscription periods from store receipts: each subscription
 * product with a receipt gets one period starting at its purchase time. A subscription product
 * without a receipt has its periods cleared. Restoring purchases does nothing here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;

namespace InAppPurchasing {
    public class GooglePlayStore : UnityStore {

        protected override ConfigurationBuilder GetConfigurationBuilder() {
            var builder = base.GetConfigurationBuilder();
            builder.Configure<IGooglePlayConfiguration>().SetPublicKey(ServicesIds.GooglePlayRSAToken);
            return builder;
        }

        public override void RefreshSubscriptionsData() {
            foreach (Product product in _controller.products.all.ToList()) {
                var productData = _inAppDictionary.GetProductDataByInAppId(product.definition.id);
                if (productData.ProductType != ProductType.Subscription) {
                    continue;
                }
                var subscription = productData as SubscriptionProductData;
                if (product.hasReceipt) {
                    GooglePurchaseData data = new GooglePurchaseData(product.receipt);
                    _debugService.Log("DEBUG_INAPP", string.Format("Product id = {0}:", product.definition.id));
                    _debugService.Log("DEBUG_INAPP", string.Format("Receipt: {0}", product.receipt));
                    _debugService.Log("DEBUG_INAPP", string.Format("\tAutoRenewing = {0}", data.Json.AutoRenewing));
                    _debugService.Log("DEBUG_INAPP", string.Format("\tPurchaseTime = {0}", data.Json.PurchaseTime));

                    // PurchaseTime is in milliseconds since the Unix epoch; for example,
                    // 86,400,000 lands exactly one day after it.
                    var start = new DateTime(1970, 1, 1, 0, 0, 0).AddMilliseconds((double)data.Json.PurchaseTime);
                    if (subscription != null) {
                        // The period length is estimated as 30 days per unit of Mounths plus 3
                        // days, so a value of 1 ends 33 days after purchase and 12 ends 363 days
                        // after.
                        subscription.Refresh(new List<SubscriptionPeriodData>() { new SubscriptionPeriodData(start, start.AddDays(subscription.Mounths * 30 + 3)) });
                    }
                } else {
                    if (subscription != null) {
                        subscription.Refresh(new List<SubscriptionPeriodData>());
                    }
                }
            }
        }

        public override void RestorePurchases() {
        }
    }
}
