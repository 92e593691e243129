/*
 * The base store built on Unity IAP, which the app's concrete stores extend. Connection builds a
 * configuration from every product in the in-app dictionary and starts Unity IAP with this object
 * as the listener. OnInitialized keeps the controller and extensions, copies localized prices into
 * the product data, refreshes subscriptions, reports the product list and hooks up the receipt
 * validation manager. A purchase runs through InitiatePurchase and then ProcessPurchase, which
 * either completes it at once or queues the receipt for server validation and leaves it pending.
 * Successful validation completes the purchase, confirms it with Unity IAP and logs it to Facebook
 * analytics.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;
using Zenject;

namespace InAppPurchasing {
    public abstract class UnityStore : AbstractStore, IStoreListener {
        [Inject]
        protected readonly IDebugService _debugService;

        /// <summary>
        /// Maps Unity's app store value to this code's StoreType; an Android store missing here
        /// makes the constructor's lookup throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<AppStore, StoreType> _storeCorrespond = new Dictionary<AppStore, StoreType> {
            {AppStore.AppleAppStore, StoreType.AppStore},
            {AppStore.GooglePlay, StoreType.GooglePlay},
            {AppStore.AmazonAppStore, StoreType.Amazon},
        };

        protected IStoreController _controller;
        protected IExtensionProvider _extensions;

        /// <summary>
        /// StoreType keeps its default on platforms other than iPhone and Android.
        /// </summary>
        protected UnityStore() {
            var module = StandardPurchasingModule.Instance();
            switch (Application.platform) {
                case RuntimePlatform.IPhonePlayer:
                    StoreType = StoreType.AppStore;
                    break;
                case RuntimePlatform.Android:
                    StoreType = _storeCorrespond[module.appStore];
                    break;
            }
        }

        public override void Connection() {
            _debugService.Log("DEBUG_INAPP", "Unity IAP started");
            ConfigurationBuilder builder = GetConfigurationBuilder();
            UnityPurchasing.Initialize(this, builder);
        }

        protected virtual ConfigurationBuilder GetConfigurationBuilder() {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var productData in _inAppDictionary.GetProductDataList()) {
                builder.AddProduct(productData.InAppId, productData.ProductType);
            }
            if (Debug.isDebugBuild) {
                // In debug builds the product list is also written as Amazon sandbox JSON for
                // testing.
                builder.Configure<IAmazonConfiguration>().WriteSandboxJSON(builder.products);
            }
            return builder;
        }

        public virtual void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
            // Nothing is stored when either argument is null, so PurchaseProduct stays a no-op
            // afterwards.
            if (controller == null || extensions == null) {
                _debugService.Log("DEBUG_INAPP", string.Format("OnInitialized failed with error: {0} {1}", controller == null ? "contreller is null" : string.Empty, extensions == null ? "extensions is null" : string.Empty));
                return;
            }
            _controller = controller;
            _extensions = extensions;

            // With no products, initialization stops here: no prices, no subscription refresh, no
            // ProductListReceived and no validation manager.
            if (controller.products.all == null || !(controller.products.all.Length > 0)) {
                return;
            }
            _debugService.Log("DEBUG_INAPP", "Available items:");
            foreach (var product in controller.products.all) {
                if (product == null || product.metadata == null || product.definition == null || string.IsNullOrEmpty(product.metadata.localizedPriceString)) {
                    continue;
                }
                _debugService.Log("DEBUG_INAPP", string.Format("{0} / {1}", product.definition.id, product.metadata.localizedPriceString));
                var productData = _inAppDictionary.GetProductDataByInAppId(product.definition.id);
                if (productData != null) {
                    // Strips ",00" from the displayed price, so "4,00 €" becomes "4 €"; the
                    // numeric price and the ISO currency code are passed alongside it.
                    productData.PricesData.RefreshData(product.metadata.localizedPriceString.Replace(",00", string.Empty), (float)product.metadata.localizedPrice, product.metadata.isoCurrencyCode);
                } else {
                    _debugService.Log("DEBUG_INAPP", "Not found product data for SKU: " + product.definition.id);
                }
            }
            RefreshSubscriptionsData();
            ProductListReceived();

            // An exception here is only logged, because the product list has already been reported
            // and initialization should not fail at this point.
            try {
                CreateIAPValidationManager();
            } catch (Exception e) {
                Debug.LogException(e);
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error) {
            _debugService.Log("DEBUG_INAPP", string.Format("Initialize failed: {0}", error.ToString()));
        }

        public override void PurchaseProduct(InAppProduct productId) {
            if (_controller == null || _extensions == null) {
                return;
            }
            // Raises the connection state before the purchase starts; ProcessPurchase and
            // OnPurchaseFailed lower it again.
            ConnectionStateChange(true);
            UnityThreadHelper.Dispatcher.Dispatch(() => {
                _debugService.Log("DEBUG_INAPP", string.Format("Start purchase with id {0}", productId));
                AbstractProductData productData = _inAppDictionary.GetObject(productId);
                _controller.InitiatePurchase(productData.InAppId);
            });
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason purchaseFailureReason) {
            ConnectionStateChange(false);
            PurchaseCancel();
            _debugService.Log("DEBUG_INAPP", string.Format("Purchase failed with id {0}, reason: {1}", product.definition.id, purchaseFailureReason.ToString()));
        }

        private void CreateIAPValidationManager() {
            // Uses the Server singleton as the validation service; its three result events lead
            // back into this store.
            IAPValidationManager.Instance.SetValidationService(Server.Instance);
            IAPValidationManager.Instance.OnValidationSuccess += Instance_OnValidationSuccess;
            IAPValidationManager.Instance.OnValidationError += Instance_OnValidationError;
            IAPValidationManager.Instance.OnValidationFailed += Instance_OnValidationFailed;

        }

        private void Instance_OnValidationSuccess(Product product, string transactionId, string purchaseToken, string purchaseTime, bool isTest) {
            // Completes the purchase in app code, then confirms it with Unity IAP to release the
            // purchase that ProcessPurchase left pending.
            ComplitePurchase(product.definition.id);
            _controller.ConfirmPendingPurchase(product);

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("fb_iap_product_type", "inapp");
            parameters.Add("fb_iap_package_name", Application.identifier);
            parameters.Add("fb_iap_product_description", product.metadata.localizedDescription);
            parameters.Add("fb_iap_product_id", product.definition.storeSpecificId);
            // The optional transaction fields are sent only when they are not empty.
            if (!string.IsNullOrEmpty(transactionId)) {
                parameters.Add("fb_iap_transaction_id", transactionId);
            }
            if (!string.IsNullOrEmpty(purchaseToken)) {
                parameters.Add("fb_iap_purchase_token", purchaseToken);
            }
            if (!string.IsNullOrEmpty(purchaseTime)) {
                parameters.Add("fb_iap_purchase_time", purchaseTime);
            }

            FB.LogPurchase((float)product.metadata.localizedPrice, product.metadata.isoCurrencyCode, parameters);

            // Passes no receipts; the base implementation only logs.
            OnValidateSuccess(null);
        }

        private void Instance_OnValidationError(Product product) {
            // A validation error only logs: the purchase stays pending and PurchaseCancel is not
            // called, unlike a failed validation.
            Debug.Log("Purchase Validation Error, product: " + product.definition.id);
        }

        private void Instance_OnValidationFailed(Product product) {
            Debug.Log("Purchase Validation Failed, product: " + product.definition.id);
            OnValidateFailed();
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
            ConnectionStateChange(false);

            StandardPurchasingModule module = StandardPurchasingModule.Instance();
            // Android stores other than Google Play skip server validation; the purchase is
            // completed in app code and reported to Unity IAP as Complete at once.
            if (Application.platform == RuntimePlatform.Android && module.appStore != AppStore.GooglePlay) {
                ComplitePurchase(e.purchasedProduct.definition.id);
                return PurchaseProcessingResult.Complete;
            }

            // Every other purchase is queued with its receipt as the payload, and validation of
            // the next queued item starts.
            IAPValidationManager.Instance.AddPendingItem(
                new IAPValidationManager.IAPPendingItem() {
                    Product = e.purchasedProduct,
                    Payload = e.purchasedProduct.receipt,
                    Platform = "android"
                }
            );
            IAPValidationManager.Instance.ValidateNextPendingItem();

            // Pending keeps the transaction open in Unity IAP until the success handler calls
            // ConfirmPendingPurchase.
            return PurchaseProcessingResult.Pending;
        }

        public virtual void OnValidateSuccess(IPurchaseReceipt[] result) {
            _debugService.Log("DEBUG_INAPP", "Receipt is valid.");
        }

        /// <summary>
        /// A virtual hook for subclasses; besides logging, it cancels the purchase.
        /// </summary>
        public virtual void OnValidateFailed() {
            _debugService.Log("DEBUG_INAPP", "Unity IAP: Invalid receipt, not unlocking content");
            PurchaseCancel();
        }
    }
}
