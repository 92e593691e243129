/*
 * A serializable pair of strings: a platform and its data.
 */
using System;

namespace InAppPurchasing
{
    [Serializable]
    public class IAPValidationData
    {
        public string platform;
        public string data;
    }
}
