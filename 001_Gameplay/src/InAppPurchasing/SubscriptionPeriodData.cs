/*
 * One paid subscription span, from purchase to expiry. JsonProperty lets the private setters be
 * restored when SubscriptionProductData reloads its saved list.
 */
using System;
using Newtonsoft.Json;

namespace InAppPurchasing
{
    public class SubscriptionPeriodData
    {
        public SubscriptionPeriodData(DateTime purchaseDate, DateTime expirationDate)
        {
            PurchaseDate = purchaseDate;
            ExpirationDate = expirationDate;
        }

        [JsonProperty]
        public DateTime PurchaseDate { get; private set; }

        [JsonProperty]
        public DateTime ExpirationDate { get; private set; }
    }
}
