/*
 * Parses a Google Play receipt string in three JSON passes, down to its auto-renew flag and
 * purchase time.
 */
using Newtonsoft.Json;

namespace InAppPurchasing
{
    /// <summary>
    /// The Google Play part of a unified receipt: {"Payload": "{\"json\": \"{...}\", \"signature\": ...}"}.
    /// </summary>
    public class GooglePurchaseData
    {
        public GooglePurchaseData(string receipt)
        {
            // Each layer holds the next as an escaped JSON string, so each one needs its own
            // DeserializeObject call; malformed text at any layer throws out of the constructor.
            var unifiedReceipt = JsonConvert.DeserializeObject<UnifiedReceipt>(receipt);
            var payload = JsonConvert.DeserializeObject<GooglePayload>(unifiedReceipt.Payload);
            Json = JsonConvert.DeserializeObject<GoogleJson>(payload.json);
        }

        public GoogleJson Json { get; }

        private class GooglePayload
        {
            public string json;
            public string signature;
        }

        public class GoogleJson
        {
            [JsonProperty("autoRenewing")] public bool AutoRenewing;
            [JsonProperty("purchaseTime")] public long PurchaseTime;
        }
    }
}
