// Stand-in for the Adjust purchase verification SDK (com.adjust.sdk.purchase), written from the game's callers. The game
// keeps ADJPVerificationInfo and the state's text extension; the state enum and the verifier are the SDK's.
using System;
using UnityEngine;

namespace com.adjust.sdk.purchase
{
	public enum ADJPVerificationState
	{
		ADJPVerificationStatePassed,
		ADJPVerificationStateFailed,
		ADJPVerificationStateUnknown,
		ADJPVerificationStateNotVerifiable,
		ADJPVerificationStateError
	}

	public static class AdjustPurchase
	{
		/// <summary>Host switch: the outcome every verification reports. Default Passed (only a purchase a test made pay
		/// reaches verification).</summary>
		public static ADJPVerificationState TestVerificationState = ADJPVerificationState.ADJPVerificationStatePassed;

		/// <summary>Verifies a Google Play purchase; answers at once with (state, status code, message).</summary>
		public static void VerifyPurchaseAndroid(string itemSku, string itemToken, string developerPayload, Action<ADJPVerificationState, int, string> callback)
		{
			var state = TestVerificationState;
			Debug.Log("[AdjustPurchase] VerifyPurchaseAndroid " + itemSku + ": " + state);
			callback(state, state == ADJPVerificationState.ADJPVerificationStatePassed ? 200 : 406, state.ToString());
		}
	}
}
