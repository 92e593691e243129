/*
 * Store contract: connect, buy an InAppProduct, restore, complete a purchase by product id and
 * refresh subscriptions, with events for the product list, success, cancel and connection state.
 */
using System;

namespace InAppPurchasing
{
    public interface IStore
    {
        event Action OnProductListReceived;
        event Action<InAppProduct> OnPurchaseSuccesses;
        event Action OnPurchaseCancel;
        event Action<bool> OnConnectionStateChange;

        StoreType StoreType { get; }

        void Connection();

        void PurchaseProduct(InAppProduct productType);

        void RestorePurchases();

        void ComplitePurchase(string productId);

        void RefreshSubscriptionsData();
    }
}
