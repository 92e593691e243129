/*
 * Serializable receipt fields: the store, a transaction id and a payload.
 */
using System;

namespace InAppPurchasing
{
    [Serializable]
    public class UnifiedReceipt
    {
        public string Store;
        public string TransactionID;
        public string Payload;
    }
}
