/*
 * Declares validation outcomes and the asynchronous contract that reports one through a callback.
 */
using System;

namespace InAppPurchasing
{
public enum IAPValidationResult {
	Success = 0,
	SuccessTest = 1,
	Error,
	Failed
}

public interface IAPValidationService {
	void ValidatePurchase (IAPValidationData validationData, Action<IAPValidationResult> callback);
}
}
