/*
 * Store button for one product that shows its localized price on every assigned text mesh and
 * starts a purchase on click. Product data is looked up in Start, and the price text is refreshed
 * then, whenever the product list arrives, and after a purchase of this same product.
 * Subscriptions to the controller's events last only while the button is enabled.
 */
using System.Collections.Generic;
using Common;
using Localization;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using Zenject;

namespace InAppPurchasing
{
    public class InAppPurchaseProductButton : AbstractButton
    {
        [Inject] protected readonly InAppController _inAppController;
        [Inject] protected readonly InAppDictionary _inAppDictionary;
        [Inject] private readonly ILocalizationController _localizationController;

        [SerializeField] protected InAppProduct _productType;
        /// <summary>
        /// Set in Start; PriceRefresh reads it, so the lookup must happen before any refresh.
        /// </summary>
        protected AbstractProductData _productData;

        [SerializeField] List<TextMeshPro> _priceTextMeshes = new List<TextMeshPro>();

        protected override void OnEnable()
        {
            base.OnEnable();

            _inAppController.OnProductListReceived += PriceRefresh;
            _inAppController.OnPurchaseSuccesses += PurchaseComplete;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            _inAppController.OnProductListReceived -= PriceRefresh;
            _inAppController.OnPurchaseSuccesses -= PurchaseComplete;
        }

        void Start()
        {
            _productData = _inAppDictionary.GetObject(_productType);
            PriceRefresh();
        }

        void PurchaseComplete(InAppProduct productType)
        {
            if (productType == _productType)
            {
                PriceRefresh();
            }
        }

        /// <summary>
        /// Does nothing when there are no text meshes or no product data yet. A purchased non-consumable shows the
        /// localized bought text and has its collider disabled, so it can no longer be tapped;
        /// every other case shows the localized price string.
        /// </summary>
        protected virtual void PriceRefresh()
        {
            if (_priceTextMeshes.IsNullOrEmpty() || _productData == null)
            {
                return;
            }


            switch (_productData.ProductType)
            {
                case ProductType.NonConsumable:

                    if ((_productData as NonConcumableProductData).IsPurchased)
                    {
                        Collider.enabled = false;

                        SetPriceText(_localizationController.GetText("Common.Bought"));
                    }
                    else
                    {
                        SetPriceText(_productData.PricesData.LocalizedPriceString);
                    }

                    break;

                default:

                    SetPriceText(_productData.PricesData.LocalizedPriceString);
                    break;
            }
        }

        private void SetPriceText(string formattedPrice)
        {
            _priceTextMeshes.ForEach(a => { a.text = formattedPrice; });
        }

        protected override void ButtonAction()
        {
            _inAppController.PurchaseProduct(_productType);
        }
    }
}
