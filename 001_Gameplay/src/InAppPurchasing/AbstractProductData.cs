/*
 * Holds what every product type shares: its enum value, its store id, a callback run on purchase,
 * and a price record loaded from player prefs for that id.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace InAppPurchasing
{
    public abstract class AbstractProductData
    {
        public Action OnPurchaseAction;

        public AbstractProductData(InAppProduct inApp, string inAppId, Action onPurchaseAction)
        {
            InApp = inApp;
            InAppId = inAppId;

            OnPurchaseAction = onPurchaseAction;

            PricesData = new ProductPricesData(inAppId);
        }

        /// <summary>
        /// Set only by subclass constructors. AbstractStore.ComplitePurchase branches on it to pick
        /// the non-consumable or subscription path.
        /// </summary>
        public ProductType ProductType { get; protected set; }

        public InAppProduct InApp { get; }

        public string InAppId { get; }

        public ProductPricesData PricesData { get; }
    }
}
