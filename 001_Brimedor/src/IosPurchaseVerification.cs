/*
 * Sends an iOS receipt to the server's verifyreceipt/ios endpoint and reports the verdict through
 * a callback, along with the product id.
 */
using System;
using Brimedor;
using TrollsModel;
using UnityEngine;

public class IosPurchaseVerification : Singleton<IosPurchaseVerification>
{
	private void PostRequest(Action<bool, string> callback, IOSVerificationRequest request, string productId)
	{
		StartCoroutine(
			RestTools.Post("verifyreceipt/ios", request,
				(string error, VerificationResponse response) =>
				{
					// Success requires no error, a response, and IsValid. Any failure is logged
					// and reported as false, so the callback runs in every case.
					var success = error == null && response != null && response.IsValid;
					if (!success)
						Log.Error("Purchasing", ErrorCode.Purchasing, "Receipt not verified: " + error);
					callback(success, productId);
				}));
	}

	private static IOSVerificationRequest CreateRequest(string receipt, string productId)
	{
		var request = new IOSVerificationRequest
		{
			Version = 1,
			PlayerId = LoginSettings.PlayerId,
			RawReceipt = receipt,
			ProductId = productId
		};
		return request;
	}
}
