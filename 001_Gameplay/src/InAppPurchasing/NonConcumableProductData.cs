/*
 * Product data for one-time purchases. The bought state is kept in PlayerPrefs under a key made
 * from the store id.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.Purchasing;
using Zenject;

namespace InAppPurchasing
{
    public sealed class NonConcumableProductData : AbstractProductData
    {
        public NonConcumableProductData(InAppProduct inApp, string inAppId, Action onPurchaseAction)
            : base(inApp, inAppId, onPurchaseAction)
        {
            ProductType = ProductType.NonConsumable;
        }

        private string PrefsName =>
            $"{InAppId}_PURCHASED";

        private string OldPrefsName =>
            $"{Convert.ToBase64String(UTF8Encoding.UTF8.GetBytes(InAppId))}_ADD";

        /// <summary>
        /// Reads true if either the older Base64-based key or the current key holds 1. Writing only
        /// ever sets the current key.
        /// </summary>
        public bool IsPurchased
        {
            get => PlayerPrefs.GetInt(OldPrefsName, 0) == 1 || PlayerPrefs.GetInt(PrefsName, 0) == 1;
            private set => PlayerPrefs.SetInt(PrefsName, value ? 1 : 0);
        }

        public void SetPurchased() => IsPurchased = true;
    }
}
