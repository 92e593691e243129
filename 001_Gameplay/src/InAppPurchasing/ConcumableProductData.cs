/*
 * Product data for items that can be bought repeatedly. It only tags itself as Consumable, so
 * completing a purchase just runs its callback.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace InAppPurchasing
{
    public sealed class ConcumableProductData : AbstractProductData
    {
        public ConcumableProductData(InAppProduct inApp, string inAppId, Action onPurchaseAction)
            : base(inApp, inAppId, onPurchaseAction)
        {
            ProductType = ProductType.Consumable;
        }
    }
}
