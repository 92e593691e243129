/*
 * Keeps a product's last known price text, numeric price and currency code, saved as JSON in
 * PlayerPrefs under a key built from the store id. The constructor reloads any saved copy, and
 * RefreshData replaces the values and saves them again.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace InAppPurchasing
{
    public sealed class ProductPricesData
    {
        private const string SavePrefsFormat = "{0}_PRICES_DATA";

        /// <summary>
        /// Kept out of the JSON, so the id always comes from the constructor argument and not from
        /// saved data.
        /// </summary>
        [JsonIgnore]
        private string inAppId;

        public ProductPricesData(string inAppId)
        {
            this.inAppId = inAppId;

            var rawJson = PlayerPrefs.GetString(PrefsName, string.Empty);

            if (string.IsNullOrEmpty(rawJson))
                return;

            // Only the three price values are copied from the saved object. Their private setters
            // are filled because they carry JsonProperty.
            var savedPricesData = JsonConvert.DeserializeObject<ProductPricesData>(rawJson);

            LocalizedPriceString = savedPricesData.LocalizedPriceString;
            LocalizedPrice = savedPricesData.LocalizedPrice;
            IsoCurrencyCode = savedPricesData.IsoCurrencyCode;
        }

        [JsonIgnore]
        private string PrefsName =>
            string.Format(SavePrefsFormat, inAppId);

        [JsonProperty]
        public string LocalizedPriceString { get; private set; }

        [JsonProperty]
        public float LocalizedPrice { get; private set; }

        [JsonProperty]
        public string IsoCurrencyCode { get; private set; }

        public void RefreshData(string localizedPriceString, float localizedPrice, string isoCurrencyCode)
        {
            LocalizedPriceString = localizedPriceString;
            LocalizedPrice = localizedPrice;
            IsoCurrencyCode = isoCurrencyCode;

            // Saves on every refresh. The JSON holds only the three JsonProperty values.
            PlayerPrefs.SetString(PrefsName, JsonConvert.SerializeObject(this));
        }
    }
}
