/*
 * Base for popups shown when the player lacks currency. While enabled, it forwards successful
 * in-app purchases to the subclass handler, which can call Sucessess to close the popup.
 */
using InAppPurchasing;
using TMPro;
using UnityEngine;
using Zenject;

namespace Popups
{
    public abstract class AbstractNotEnoughCurrencyPopup : PopupScreenWindow 
    {
        [Inject]
        private readonly PopupManager _popupManager;
        
        [Inject]
        private readonly InAppController _inAppController;

        protected abstract void PurchaseSuccessesHandler(InAppProduct product);
        
        /// <summary>
        /// Overrides must call these base methods so the purchase subscription stays paired.
        /// </summary>
        protected virtual void OnEnable()
        {
            _inAppController.OnPurchaseSuccesses += PurchaseSuccessesHandler;
        }

        protected virtual void OnDisable()
        {
            _inAppController.OnPurchaseSuccesses -= PurchaseSuccessesHandler;
        }

        protected void Sucessess()
        {
            _popupManager.ClosePopup(null);
        }
    }
}
