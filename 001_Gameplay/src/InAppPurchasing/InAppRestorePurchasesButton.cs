/*
 * Restore-purchases button that hides its object right after base Awake and, once shown and
 * clicked, asks InAppController to restore purchases.
 */
using Zenject;

namespace InAppPurchasing
{
    public class InAppRestorePurchasesButton : AbstractButton
    {
        [Inject] protected readonly InAppController _inAppController;

        protected override void Awake()
        {
            base.Awake();
            gameObject.SetActive(false);
        }

        protected override void ButtonAction()
        {
            _inAppController.RestorePurchases();
        }
    }
}
