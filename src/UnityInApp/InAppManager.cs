/*
 * Wraps Unity IAP so the game can register its products, show localized prices and run one
 * purchase at a time that reports back through a caller's callback. Init starts UnityPurchasing
 * once, and OnInitialized stores the store controller and a price map; until that happens
 * BuyProductID and RestorePurchases answer with -2. A purchase keeps the caller's callback and
 * sets isBuyProcess. The store then calls either ProcessPurchase, which passes the receipt to
 * Adjust verification and reports 3 on a passed state or -2 otherwise, or OnPurchaseFailed, which
 * reports -2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using com.adjust.sdk.purchase;

namespace UnityInApp
{
	public class InAppManager : MonoBehaviourSingleton<InAppManager>, IStoreListener
	{
		private static IStoreController m_StoreController;
		private static IExtensionProvider m_StoreExtensionProvider;

		private Action<int,string> resultCallback;
		private string buyProductID;

		public static bool IsInitializePurchasing;

		private Dictionary<string, string> priceInfoList;

		public static string kProductIDConsumable = "101";
		public static string kProductIDNonConsumable = "102";
		public static string kProductIDSubscription = "103";
		public static string kProductID_RemoveAds = "105";

		private static string kProductNameAppleSubscription = "com.android.billingclient:v8.3.0";  
		private static string kProductNameGooglePlaySubscription = "subscription";

		private bool isBuyProcess;

			
		// Use this for initialization
		void Start ()
		{

		}

		public void Init()
		{
			InitializePurchasing();
		}

		public void InitializePurchasing()
		{
			// The static flag is set before UnityPurchasing.Initialize, so any later Init call is
			// a no-op even if this initialization fails.
			if (IsInitializePurchasing) {
				return;
			}
			IsInitializePurchasing = true;

			var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());

			builder.AddProduct (kProductIDConsumable, ProductType.Consumable);
			builder.AddProduct (kProductIDNonConsumable, ProductType.NonConsumable);

			builder.AddProduct (kProductID_RemoveAds, ProductType.NonConsumable);

			UnityPurchasing.Initialize (this, builder);
		}

		public bool IsInitialized()
		{
			// Both fields are assigned only in OnInitialized, so this is false until the store has
			// finished initializing.
			return m_StoreController != null && m_StoreExtensionProvider != null;
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			// Maps each registered product id to the store's localized price string; GetPriceInfo
			// reads it.
			priceInfoList = new Dictionary<string, string> ();

			foreach (var obj in controller.products.all) {
				priceInfoList.Add (obj.definition.id, obj.metadata.localizedPriceString);
			}

			CSharpUtil.EditorLog ("OnInitialized:" + priceInfoList.Count);
			m_StoreController = controller;
			m_StoreExtensionProvider = extensions;
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
			CSharpUtil.EditorLog ("OnInitializeFailed:" + error);
			// Reports -2 with the failure reason to a pending purchase callback, then clears it so
			// the callback fires only once.
			if (resultCallback != null) {
				resultCallback(-2, error.ToString());
				resultCallback = null;
			}
		}

		public void BuyProductID(string productId, System.Action<int, string> buyResult)
		{
			CSharpUtil.EditorLog ("BuyProductID: " + productId);

			// A call made while another purchase is pending returns without ever invoking its
			// buyResult.
			if (isBuyProcess) {
				CSharpUtil.EditorLog ("BuyProductID: isBuyProcess: " + productId);
				return;
			}
			isBuyProcess = true;

			resultCallback = buyResult;
			if (IsInitialized () == false) {
				isBuyProcess = false;
				if (resultCallback != null) {
					resultCallback(-2, "CanNotInitializedPurchasing");
				}
				return;
			}

			Product product = m_StoreController.products.WithID(productId);

			// An id that InitializePurchasing did not add, such as kProductIDSubscription, gives
			// no purchasable product here, so the caller gets -1.
			if (product != null && product.availableToPurchase)
			{
				CSharpUtil.EditorLog (string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				CSharpUtil.EditorLog ("BuyProductID: NotInitialized");
				isBuyProcess = false;
				if (resultCallback != null) {
					resultCallback(-1, "NotExistAvailableProduct");
					resultCallback = null;
				}
			}
		}

		public void RestorePurchases(System.Action<int> restoreResult)
		{
			CSharpUtil.EditorLog ("RestorePurchases");

			if (IsInitialized() == false)
			{
				restoreResult(-2);
				return;
			}

			CSharpUtil.EditorLog("RestorePurchases: Restore Android");
			// Restoring goes through the Google Play extension; true reports 1, false reports -3,
			// and an uninitialized store reports -2 above.
			m_StoreExtensionProvider.GetExtension<IGooglePlayStoreExtensions>().RestoreTransactions((result)=>{

				CSharpUtil.EditorLog("RestorePurchases: " + result.ToString());

				foreach (var obj in m_StoreController.products.all) {
					CSharpUtil.EditorLog ("OnRestored: " + obj.definition.id);
				}

				if (result) {
					restoreResult(1);
				} else {
					restoreResult(-3);
				}
			});
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
		{
			CSharpUtil.EditorLog ("ProcessPurchase: " + args.purchasedProduct.definition.id);

			// Without a pending callback the purchase is completed without Adjust verification.
			if (resultCallback != null) {

				// The buy lock is released before verification finishes, so a new purchase can
				// start while this result is still outstanding.
				isBuyProcess = false;

				ValidateAndTrackPurchase (args, (validationState) => {

					CSharpUtil.EditorLog("ValidateAndTrackPurchase: " + validationState.ToString());

					if(validationState == ADJPVerificationState.ADJPVerificationStatePassed)
					{
						resultCallback (3, "SUCCESS");
					}
					else
					{
						resultCallback (-2, validationState.ToString());
					}
					resultCallback = null;
				});

			}

			// Complete is returned at once, before the asynchronous verification ends, so the
			// store finalizes the transaction whatever the verification outcome.
			return PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
		{
			CSharpUtil.EditorLog("OnPurchaseFailed: " + failureReason.ToString());

			// Clearing the lock lets the next BuyProductID call proceed.
			isBuyProcess = false;

			if (resultCallback != null) {
				resultCallback (-2, failureReason.ToString());
				resultCallback = null;
			}
		}

		public void ValidateAndTrackPurchase(PurchaseEventArgs purchaseEventArgs, Action<ADJPVerificationState> resultCallback)
		{
			AdjustUtil.ValidateAndTrackInAppPurcahase (purchaseEventArgs, resultCallback);
		}

		private void SendAdjustEvent(ADJPVerificationInfo verificationInfo, string productID, string transactionID, string currencyCode, double price)
		{
			
		}

		///---[Normal InApp Interface]-------------------///

		public void BuyRemoveAds(System.Action<int, string> buyResult)
		{
			BuyProductID (kProductID_RemoveAds, buyResult);
		}


		///---[Util Function]-------------------///

		public string GetPriceInfo(string productCode)
		{
			// "---" is returned when prices are not loaded yet or the product code is unknown.
			string priceInfo = "---";

			if (priceInfoList != null) {

				if (priceInfoList.ContainsKey(productCode)) {

					priceInfo = priceInfoList[productCode];
				}
			}

			CSharpUtil.EditorLog ("priceInfo: " + priceInfo);

			return priceInfo;
		}

	}
}
