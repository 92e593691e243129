/*
 * A not-enough-currency popup that offers one configured in-app product and an ads cooldown
 * button. On show it fills in the product's localized price and wires the ads button to Sucessess.
 * GetByPurchase starts the purchase, and only a success for that same product calls Sucessess.
 */
using System;
using InAppPurchasing;
using TMPro;
using UnityEngine;
using Zenject;

namespace Popups
{
    public class PurchaseOrAdsPopup : AbstractNotEnoughCurrencyPopup
    {
        [Inject] private readonly InAppController _inAppController; 
        [Inject] private readonly InAppDictionary _inAppDictionary; 

        [SerializeField] private InAppProduct _product;
        [SerializeField] private TextMeshPro _purchasePriceLabel;
        [SerializeField] private AdsCooldownButton _adsCooldownButton;

        protected override void OnShow(Action callback)
        {
            base.OnShow(callback);

            if (_purchasePriceLabel != null)
            {
                _purchasePriceLabel.text = _inAppDictionary.GetObject(_product).PricesData.LocalizedPriceString;
            }

            _adsCooldownButton.SetCallback(Sucessess);
        }

        protected override void PurchaseSuccessesHandler(InAppProduct product)
        {
            if (product != _product)
                return;

            Sucessess();
        }

        public void GetByPurchase()
        {
            _inAppController.PurchaseProduct(_product, null);
        }
    }
}
