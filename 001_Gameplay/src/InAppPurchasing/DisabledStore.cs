/*
 * Store that does nothing on purchase or restore, so no purchase ever completes and none of its
 * events are raised.
 */
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace InAppPurchasing
{
    public class DisabledStore : AbstractStore
    {
        public DisabledStore()
        { }

        public override void PurchaseProduct(InAppProduct productType)
        { }

        public override void RestorePurchases()
        { }
    }
}
