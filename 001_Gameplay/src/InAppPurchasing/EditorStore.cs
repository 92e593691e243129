/*
 * Simulates a store purchase for testing. PurchaseProduct shows the connection state, waits one
 * second in a DOTween sequence, then completes the purchase for the product's store id. For a
 * subscription, it first writes a single five-minute period starting at the TimeService time. That
 * makes the product read as active before the base completion logic runs.
 */
using DG.Tweening;
using System.Collections.Generic;
using Zenject;

namespace InAppPurchasing
{
    public class EditorStore : AbstractStore
    {
        [Inject]
        private readonly TimeService _timeService;

        public EditorStore()
        { }

        public override void PurchaseProduct(InAppProduct productType)
        {
            // Connection state goes true at once and back to false after the one-second interval,
            // just before the purchase completes.
            DOTween.Sequence().AppendCallback(() => ConnectionStateChange(true)).AppendInterval(1).
                AppendCallback(() =>
                {
                    ConnectionStateChange(false);
                    ComplitePurchase(_inAppDictionary.GetObject(productType).InAppId);
                });
        }

        public override void RestorePurchases()
        { }

        /// <summary>
        /// Событие срабатывает при удачной покупке
        /// </summary>
        /// <param name="productId">id покупки</param>
        public override void ComplitePurchase(string productId)
        {
            var data = _inAppDictionary.GetProductDataByInAppId(productId);

            if (data.ProductType == UnityEngine.Purchasing.ProductType.Subscription)
                (data as SubscriptionProductData).Refresh(new List<SubscriptionPeriodData>() 
                { new SubscriptionPeriodData(_timeService.GlobalUtcTime, _timeService.GlobalUtcTime.AddMinutes(5)) });

            base.ComplitePurchase(productId);
        }
    }
}
