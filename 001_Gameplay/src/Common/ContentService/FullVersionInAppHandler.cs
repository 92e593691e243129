/*
 * Reports full-version status for in-app products; both checks return false whatever the input,
 * and the injected dictionary is never read.
 */
using InAppPurchasing;
using Zenject;

namespace Common.ContentService
{
    public class FullVersionInAppHandler
    {
        [Inject]
        private readonly InAppDictionary _inAppDictionary;

        public bool IsUnlockAll => false;

        public bool IsInAppFullVersion(InAppProduct inAppProduct) => false;
    }
}
