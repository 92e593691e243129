/*
 * Base class for store backends. Subclasses implement buying and restoring, and call
 * ComplitePurchase with a store id when a purchase goes through. ComplitePurchase looks up the
 * product data in the injected InAppDictionary, marks non-consumables as bought, lets subscription
 * stores refresh their data, runs the product's own callback and then raises OnPurchaseSuccesses.
 * The protected helpers let subclasses raise the public events. Those events start with empty
 * handlers, so they can be invoked without null checks.
 */
using System;
using UnityEngine.Purchasing;
using Zenject;

namespace InAppPurchasing
{
    public abstract class AbstractStore : IStore
    {
        [Inject]
        protected readonly InAppDictionary _inAppDictionary;

        private StoreType _storeType;

        public event Action OnProductListReceived = () => { };
        public event Action<InAppProduct> OnPurchaseSuccesses = (InAppProduct inAppProduct) => { };
        public event Action OnPurchaseCancel = () => { };
        public event Action<bool> OnConnectionStateChange = (bool state) => { };

        protected AbstractStore()
        { }

        /// <summary>
        /// Тип магазина
        /// </summary>
        public virtual StoreType StoreType
        {
            get => _storeType;
            protected set => _storeType = value;
        }

        /// <summary>
        /// подключение к магазину
        /// </summary>
        public virtual void Connection()
        { }

        /// <summary>
        /// Покупка продукта
        /// </summary>
        /// <param name="productType"></param>
        public abstract void PurchaseProduct(InAppProduct productType);

        /// <summary>
        /// Восстановление покупок
        /// </summary>
        public abstract void RestorePurchases();

        /// <summary>
        /// Событие срабатывает при удачной покупке
        /// </summary>
        /// <param name="productId">id покупки</param>
        public virtual void ComplitePurchase(string productId)
        {
            var data = _inAppDictionary.GetProductDataByInAppId(productId);

            // The cast relies on NonConsumable products being built as NonConcumableProductData,
            // which sets this type in its constructor.
            if (data.ProductType == ProductType.NonConsumable)
                (data as NonConcumableProductData).SetPurchased();

            // RefreshSubscriptionsData is empty in this class. A store overrides it to reload
            // subscription periods.
            if (data.ProductType == ProductType.Subscription)
                RefreshSubscriptionsData();

            // The product's own callback runs before listeners hear of the success, so their
            // handlers already see its effects.
            data.OnPurchaseAction?.Invoke();

            PurchaseSuccesses(data.InApp);
        }

        /// <summary>
        /// обновление данных подписок 
        /// </summary>
        public virtual void RefreshSubscriptionsData()
        { }

        protected void ProductListReceived() => OnProductListReceived();

        protected void PurchaseSuccesses(InAppProduct productType) => OnPurchaseSuccesses(productType);

        protected void PurchaseCancel() => OnPurchaseCancel();

        protected void ConnectionStateChange(bool state) => OnConnectionStateChange(state);
    }
}
