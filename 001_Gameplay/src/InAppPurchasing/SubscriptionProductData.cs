/*
 * Product data for subscriptions. It keeps a list of paid periods, saves it as JSON in PlayerPrefs
 * per store id, and reloads it in the constructor. IsSubscriptionActive checks those periods
 * against TimeService time, and Refresh replaces the whole list and saves it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;
using Zenject;

namespace InAppPurchasing
{
    public class SubscriptionProductData : AbstractProductData
    {
        private const string SavePrefsFormat = "{0}_SUBSCRIPTIONS_DATA";

        /// <summary>
        /// Filled by Zenject field injection after the constructor has run, so the constructor
        /// cannot use it.
        /// </summary>
        [Inject]
        protected readonly TimeService _timeService;

        private List<SubscriptionPeriodData> periodsData = new List<SubscriptionPeriodData>();

        public SubscriptionProductData(InAppProduct inApp, string inAppId, Action onPurchaseAction, int mounths)
            : base(inApp, inAppId, onPurchaseAction)
        {
            ProductType = ProductType.Subscription;
            Mounths = mounths;

            var rawJson = PlayerPrefs.GetString(PrefsName, string.Empty);

            if (!string.IsNullOrEmpty(rawJson))
                periodsData = JsonConvert.DeserializeObject<List<SubscriptionPeriodData>>(rawJson);
        }

        private string PrefsName =>
            string.Format(SavePrefsFormat, InAppId);

        public int Mounths { get; private set; }

        public bool IsSubscriptionActive
        {
            get
            {
                if (periodsData != null && periodsData.Count > 0)
                {
                    var currentTime = _timeService.GlobalUtcTime;

                    // Each period gets five minutes of slack at both ends. Example: a period from
                    // 12:00 to 13:00 counts as active from 11:55 up to, but not including, 13:05.
                    return periodsData.Any(a =>
                        a.PurchaseDate.AddMinutes(-5) <= currentTime && a.ExpirationDate.AddMinutes(5) > currentTime);
                }

                return false;
            }
        }

        /// <summary>
        /// Stores the given list reference as the current periods and overwrites the saved JSON in
        /// one step.
        /// </summary>
        public void Refresh(List<SubscriptionPeriodData> periodsData)
        {
            this.periodsData = periodsData;

            PlayerPrefs.SetString(PrefsName, JsonConvert.SerializeObject(periodsData));
        }
    }
}
