/*
 * Subscription button that, after the base price refresh, writes a per-day price to an extra
 * label; the label is left unchanged when the product data is not subscription data.
 */
using Localization;
using TMPro;
using UnityEngine;
using Zenject;

namespace InAppPurchasing
{
    public class InAppPurchaseSubscribeButton : InAppPurchaseProductButton
    {
        [Inject] private readonly ILocalizationController _localizationController;

        [SerializeField] private TextMeshPro _pricePerDayLabel;

        protected override void PriceRefresh()
        {
            base.PriceRefresh();

            var subProductData = _productData as SubscriptionProductData;

            if (subProductData == null)
            {
                return;
            }

            // Per-day price is the localized price divided by the months and by 30, with two
            // decimals: 5.99 for 1 month gives 0.1997, shown as "0.20". The localized template
            // receives the currency text as {0} and the amount as {1}.
            _pricePerDayLabel.text = string.Format(_localizationController.GetText("Store.Subscribe.Desc"),
                _localizationController.GetText("Store.Subscribe.Desc.Currency"),
                (subProductData.PricesData.LocalizedPrice / subProductData.Mounths / 30).ToString("#0.00"));
        }
    }
}
