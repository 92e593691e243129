/*
 * Queues store purchases and validates them one at a time through a pluggable service, raising an
 * event for each outcome. Callers add items and then call ValidateNextPendingItem, and a busy flag
 * stops a second request from starting while one is in flight. A success starts the next queued
 * item at once. An error puts the item back at the end of the queue without starting another, and
 * a failure drops it, so after either of these the queue only moves when something calls
 * ValidateNextPendingItem again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;


namespace InAppPurchasing
{
public class IAPValidationManager
{
	/// <summary>
	/// Created lazily by Instance; HasInstance lets callers check for it without creating it.
	/// </summary>
	private static IAPValidationManager _instance;
	public static IAPValidationManager Instance {
		get {
			if (IAPValidationManager._instance == null) 
				IAPValidationManager._instance = new IAPValidationManager ();
			return IAPValidationManager._instance;
		}
	}

	public static bool HasInstance {
		get {
			return IAPValidationManager._instance != null;
		}
	}

	/// <summary>
	/// Items waiting for validation in first-in, first-out order; items that hit an error are added
	/// again at the back.
	/// </summary>
	private Queue<IAPPendingItem> _pendingItems = new Queue<IAPPendingItem> ();

	public bool HasPendingItems {
		get {
			return _pendingItems.Count > 0;
		}
	}

	private IAPValidationService _validationService;

	public event Action<UnityEngine.Purchasing.Product, string, string, string, bool> OnValidationSuccess;
	public event Action<UnityEngine.Purchasing.Product> OnValidationError;
	public event Action<UnityEngine.Purchasing.Product> OnValidationFailed;

	/// <summary>
	/// Must be called before the first validation, because ValidatePendingItem calls the service
	/// without a null check.
	/// </summary>
	public void SetValidationService (IAPValidationService validationService) {
		this._validationService = validationService;
	}

	public void AddPendingItem (IAPValidationManager.IAPPendingItem item) {
		_pendingItems.Enqueue (item);

	}

	/// <summary>
	/// True from the start of a validation until the service callback runs, or until an empty
	/// payload ends it early.
	/// </summary>
	private bool _isValidatingNow;

	public void ValidateNextPendingItem () {
		if (_isValidatingNow) {
			return;
		}

		if (_pendingItems.Count > 0) {
			IAPValidationManager.IAPPendingItem pendingItem = _pendingItems.Dequeue ();
			ValidatePendingItem (pendingItem);
		}
	}

	private void ValidatePendingItem (IAPPendingItem item) {
		_isValidatingNow = true;

		// Google play receipt format:
		// {"Store":"GooglePlay","TransactionID":"GPA.0000-0000-0000-00000","Payload":"{\"json\":\"{\\\"orderId\\\":\\\"GPA.0000-0000-0000-00000\\\",\\\"packageName\\\":\\\"com.PACKAGE_NAME\\\",\\\"productId\\\":\\\"PRODUCT_ID\\\",\\\"purchaseTime\\\":0000000000000,\\\"purchaseState\\\":0,\\\"developerPayload\\\":\\\"DEVELOPER_PAYLOAD\\\",\\\"purchaseToken\\\":\\\"PURCHASE_TOKEN\\\"}\",\"signature\":\"SIGNATURE\"}"}

		// Apple(iOS) receipt format
		// {"Store":"AppleAppStore","TransactionID":"0000000000000","Payload":"RECEIPT"}
		UnifiedReceipt unifiedReceipt = JsonUtility.FromJson<UnifiedReceipt> (item.Payload);

		// The inner Payload string, not the whole unified receipt, is what gets sent for
		// validation.
		string payload = unifiedReceipt.Payload;

		item.TransactionId = unifiedReceipt.TransactionID;

        try
        {
		    // Only Google Play payloads are JSON with a nested json string. For other stores this
		    // parse can throw, and then the error is logged, the token and time stay unset, and
		    // validation still goes ahead.
		    GooglePlayReceiptJson googlePlayReceiptJson = JsonUtility.FromJson<GooglePlayReceiptJson>(payload);
		    GooglePlayReceipt googlePlayReceipt = JsonUtility.FromJson<GooglePlayReceipt>(googlePlayReceiptJson.json);
		    item.PurchaseToken = googlePlayReceipt.purchaseToken;
		    item.PurchaseTime = googlePlayReceipt.purchaseTime;
        }
        catch (Exception e)
        {
            Debug.LogError("[ValidatePurchase] Receipt parse failed! " + e.Message);
        }

		// An empty payload drops the item for good: it is not queued again and no event is raised
		// for it.
		if (string.IsNullOrEmpty (payload)) 
		{
			Debug.LogError ("[ValidatePurchase] Receipt is empty!");
			_isValidatingNow = false;
			return;
		}

		IAPValidationData validationData = new IAPValidationData { platform = item.Platform, data = payload };

		_validationService.ValidatePurchase (validationData, (IAPValidationResult result) => 
		{
			// The flag is cleared before the handlers run so that the success path can start the
			// next item.
			this._isValidatingNow = false;
			switch (result) {
				case IAPValidationResult.Success:
				case IAPValidationResult.SuccessTest:
					{
						InvokeValidationSuccess (item, result == IAPValidationResult.SuccessTest);							
						break;
					}
				case IAPValidationResult.Error:
					{
						InvokeValidationError (item);
						break;
					}
				case IAPValidationResult.Failed:
					{
						InvokeValidationFailed (item);
						break;
					}
			}
		});

	}

	[Serializable]
	private class AppleIAPValidationData
	{
		public string receiptData;
	}

	[Serializable]
	private class GooglePlayReceipt
	{
		public string orderId;
		public string packageName;
		public string productId;
		public string purchaseTime;
		public string purchaseState;
		public string developerPayload;
		public string purchaseToken;
	}
	[Serializable]
	private class GooglePlayReceiptJson
	{
		public string json;
		public string signature;
	}

	/// <summary>
	/// Chains to the next queued item, so a run of successes drains the queue without waiting for
	/// an outside trigger.
	/// </summary>
	private void InvokeValidationSuccess (IAPPendingItem item, bool isTest) {
		if (OnValidationSuccess != null) {
			OnValidationSuccess (item.Product, item.TransactionId, item.PurchaseToken, item.PurchaseTime, isTest);
		}
		ValidateNextPendingItem ();
	}

	private void InvokeValidationError (IAPPendingItem item) {
		if (OnValidationError != null) {
			OnValidationError (item.Product);
		}
		// Queued again for a later retry; no new validation starts here.
		_pendingItems.Enqueue (item);
	}

	private void InvokeValidationFailed (IAPPendingItem item) {
		if (OnValidationFailed != null) {
			OnValidationFailed (item.Product);
		}
	}

	public class IAPPendingItem
	{
		public string Platform {
			get;
			set;
		}

		public UnityEngine.Purchasing.Product Product {
			get;
			set;
		}

		public string Payload {
			get;
			set;
		}


		public string TransactionId {
			get;
			set;
		}

		public string PurchaseTime {
			get;
			set;
		}

		public string PurchaseToken {
			get;
			set;
		}
	}

}
}
