/*
 * Has Adjust's Android verifier check a store purchase. If it passes, tracks a revenue event
 * carrying the product's localized price, currency and transaction id. The caller's callback gets
 * the verification state in every case, after any tracking.
 */
using System;
using UnityEngine.Purchasing;
using com.adjust.sdk;
using com.adjust.sdk.purchase;

namespace UnityInApp
{
	public static class AdjustUtil
	{
		public static string adjustPurchaseEventToken = "YOUR_ADJUST_PURCHASE_TOKEN";

		/// <summary>
		/// Has Adjust verify the purchase; a verified one is tracked with its revenue. The callback gets the state.
		/// </summary>
		public static void ValidateAndTrackInAppPurcahase(PurchaseEventArgs purchaseEventArgs, Action<ADJPVerificationState> resultCallback)
		{
			Product product = purchaseEventArgs.purchasedProduct;

			AdjustPurchase.VerifyPurchaseAndroid(product.definition.id, product.transactionID, "", (state, statusCode, message) => {

				CSharpUtil.EditorLog("AdjustUtil: " + state.VerificationStateToString() + " (" + statusCode + ") " + message);

				// Only a Passed state is tracked. Failed, unknown, not verifiable and error states
				// go straight to the callback with nothing sent.
				if (state == ADJPVerificationState.ADJPVerificationStatePassed) {
					AdjustEvent adjustEvent = new AdjustEvent(adjustPurchaseEventToken);
					adjustEvent.SetRevenue((double)product.metadata.localizedPrice, product.metadata.isoCurrencyCode);
					adjustEvent.AddCallbackParameter("transaction_id", product.transactionID);
					Adjust.TrackEvent(adjustEvent);
				}

				resultCallback(state);
			});
		}
	}
}
