/*
 * Front for in-app purchases. It picks either the emulated or the real store, forwards that
 * store's events through its own matching events, and shows a connection screen while the store
 * reports a true connection state. Buying and restoring first run an internet check and call the
 * store only if it passes. It also builds localized system dialogs for purchase and restore
 * outcomes. Store is resolved on every access, so IsEmulationActive must not change while the
 * component is enabled. Otherwise OnDisable would unsubscribe from a different store than the one
 * OnEnable subscribed to.
 */
using System;
using System.Collections.Generic;
using Localization;
using UnityEngine;
using Zenject;

namespace InAppPurchasing
{
    public class InAppController : MonoBehaviour
    {
        /// <summary>
        /// These ids pair the two store fields with the two IStore bindings made in
        /// InAppPurchasingInstaller.
        /// </summary>
        public const string EmulationStoreId = "EmulationStore";
        public const string RealStoreId = "RealStore";

        [Inject(Id = RealStoreId)]
        private readonly IStore _realStore;

        [Inject(Id = EmulationStoreId)]
        private readonly IStore _emulationStore;

        [Inject]
        private readonly IDebugService _debugService;

        [Inject]
        private readonly InAppDictionary _inAppDic;

        [Inject]
        private readonly ILocalizationController _localizationController;

        [Inject]
        private readonly IInternetConnection _internetConnection;

        [SerializeField]
        private GameObject _connectionToStoreScreen;

        /// <summary>
        /// Honoured only in debug builds. When Debug.isDebugBuild is false, Store returns the real
        /// store whatever this is set to.
        /// </summary>
        [HideInInspector]
        public bool IsEmulationActive;

        /// <summary>
        /// Each event starts with an empty handler, so the forwarding handlers can raise it without
        /// a null check.
        /// </summary>
        public event Action OnProductListReceived = () => { };
        public event Action<InAppProduct> OnPurchaseSuccesses = (InAppProduct inAppProduct) => { };
        public event Action OnPurchaseCancel = () => { };
        public event Action<bool> OnConnectionStateChange = (bool state) => { };

        public IStore Store
        {
            get
            {
                return Debug.isDebugBuild && IsEmulationActive ? _emulationStore : _realStore;
            }
        }

        private void OnEnable()
        {
            Store.OnConnectionStateChange += ConnectionToStoreStateChangeHandler;
            Store.OnProductListReceived += ProductListReceivedHandler;
            Store.OnPurchaseSuccesses += PurchaseSuccessesHandler;
            Store.OnPurchaseCancel += PurchaseCancelHandler;
        }

        private void OnDisable()
        {
            Store.OnConnectionStateChange -= ConnectionToStoreStateChangeHandler;
            Store.OnProductListReceived -= ProductListReceivedHandler;
            Store.OnPurchaseSuccesses -= PurchaseSuccessesHandler;
            Store.OnPurchaseCancel -= PurchaseCancelHandler;
        }

        /// <summary>
        /// With no failedInternet callback, the check gets LostInternetMessage.Show. When the
        /// caller supplies its own failure callback, it gets DontShow instead.
        /// </summary>
        public void PurchaseProduct(InAppProduct productType, Action failedInternet = null)
        {
            _internetConnection.CheckConnection(() =>
            {
                Store.PurchaseProduct(productType);
            }, failedInternet , (failedInternet == null ? LostInternetMessage.Show : LostInternetMessage.DontShow));
        }

        /// <summary>
        /// Works the same way as PurchaseProduct, but uses the ShowRestore message when no callback
        /// is given.
        /// </summary>
        public void RestorePurchases(Action failedInternet = null)
        {
            _internetConnection.CheckConnection(() =>
            {
                Store.RestorePurchases();
            }, failedInternet, (failedInternet == null ? LostInternetMessage.ShowRestore : LostInternetMessage.DontShow));
        }

        private void ProductListReceivedHandler() =>
            OnProductListReceived();

        private void PurchaseSuccessesHandler(InAppProduct productType) =>
            OnPurchaseSuccesses(productType);

        private void PurchaseCancelHandler() =>
            OnPurchaseCancel();

        /// <summary>
        /// The screen is toggled before listeners are told, so it is already visible whenever a
        /// true state is forwarded.
        /// </summary>
        private void ConnectionToStoreStateChangeHandler(bool state)
        {
            _connectionToStoreScreen.SetActive(state);

            OnConnectionStateChange(state);
        }

        public void DebugMessage(string text)
        {
        }

        /// <summary>
        /// Each dialog property builds a new dialog on every read and looks its texts up at that
        /// moment, so it follows the current language. All four share the title and a single OK
        /// button, and differ only in the message key.
        /// </summary>
        public MobileSystemDialog SuccesBuy =>
            new MobileSystemDialog(_localizationController.GetText("Store.Dialog.Title"), _localizationController.GetText("Store.Dialog.PurchaseSuccesses"), new List<MobileSystemDialogButton>() { new MobileSystemDialogButton(_localizationController.GetText("Store.Dialog.Ok")) });

        public MobileSystemDialog SuccesRestore =>
            new MobileSystemDialog(_localizationController.GetText("Store.Dialog.Title"), _localizationController.GetText("Store.Dialog.RestoreSuccesses"), new List<MobileSystemDialogButton>() { new MobileSystemDialogButton(_localizationController.GetText("Store.Dialog.Ok")) });

        public MobileSystemDialog NothingToRestore =>
            new MobileSystemDialog(_localizationController.GetText("Store.Dialog.Title"), _localizationController.GetText("Store.Dialog.NothingToRestore"), new List<MobileSystemDialogButton>() { new MobileSystemDialogButton(_localizationController.GetText("Store.Dialog.Ok")) });

        public MobileSystemDialog AlreadyRestored =>
            new MobileSystemDialog(_localizationController.GetText("Store.Dialog.Title"), _localizationController.GetText("Store.Dialog.AlreadyRestored"), new List<MobileSystemDialogButton>() { new MobileSystemDialogButton(_localizationController.GetText("Store.Dialog.Ok")) });
    }
}
