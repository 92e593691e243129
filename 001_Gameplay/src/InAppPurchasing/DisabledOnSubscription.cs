/*
 * Hides its game object while any subscription is active. The check runs on enable, and a
 * successful purchase of a subscription product hides the object at once.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Zenject;
using DG.Tweening;

namespace InAppPurchasing {
    public class DisabledOnSubscription : MonoBehaviour {
        [Inject]
        private readonly InAppController _inAppController;
        [Inject]
        private readonly InAppDictionary _inAppDictionary;

        private void OnEnable() {
            _inAppController.OnPurchaseSuccesses += PurchaseSuccessesHandler;
            // Deactivating here makes Unity call OnDisable, which removes the handler just added;
            // the object then stays hidden until something else reactivates it.
            gameObject.SetActive(!_inAppDictionary.IsAnySubscriptionActive());
        }

        private void OnDisable() {
            _inAppController.OnPurchaseSuccesses -= PurchaseSuccessesHandler;
        }

        private void PurchaseSuccessesHandler(InAppProduct inAppProduct) {
            var product = _inAppDictionary.GetObject(inAppProduct);
            if (product.ProductType == ProductType.Subscription) {
                gameObject.SetActive(false);
            }
        }
    }
}
