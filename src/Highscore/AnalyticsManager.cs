using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Firebase;
using Firebase.Analytics;
using com.adjust.sdk;
using LionStudios;
using System.Runtime.CompilerServices;

using Highscore.Event;

namespace Highscore
{
	public partial class Analytics : MonoBehaviourSingleton<Analytics>
	{
		public string adjustAppTokenAND = "YOUR_ADJUST_APP_TOKEN";
		public string adjustAppTokenIOS = "YOUR_ADJUST_APP_TOKEN";

		public string firebasePrivacyPolicyUrl = "https://privacy.example/privacy_policy/index.html";


		private bool initFB = false;
		private Action finishFB = null;

		public void InitializePrev() {

			// Set the universal tracking delegate
			LionAnalytics.AddAttributionTrackingDelegate(new PrintingAttributionDelegate());

			LionAnalytics.InitializeWithoutTracking();
		}
			
		public void Initialize(bool appTracking, Action finish) {

			CSharpUtil.EditorLog ("AnalyticsManager.Initialize");

			finishFB = finish;
			BeginInitialize(appTracking);

			InitFB();
     		
			if (appTracking) {
				InitAdjust ();
			} else {
				FlagListener.FlagComplete(ref initAdjust);
			}

			InitFirebase();
		}

		#region [Facebook]

		static Queue<LionGameEvent> _EventQueueFB;

		void InitFB() {

			_EventQueueFB = new Queue<LionGameEvent>();

			// Initialize the Lion SDK to listen for events
			CSharpUtil.EditorLog ("FB: InitializeWithoutTracking");
			LionAnalytics.InitializeWithoutTracking();

			// Subscribe to a delegate method that will be called when each event is logged
			LionAnalytics.AddEventDelegate(OnFBEventLogged);

			// Subscribe to a delegate method that will be called when Lion SDK calls initializeSDK on the Facebook SDK
			LionAnalytics.AddFBInitializedDelegate(OnHideUnity);

			LionSettings.instance.advertiserIDCollectionEnabled = true;
		}

		void InitCallback() {

			CSharpUtil.EditorLog ("frb: InitCallback:begin");

			if (!FB.IsInitialized) {
				CSharpUtil.EditorLog ("FB: Failed to Initialize the Facebook SDK");
			} else {
				CSharpUtil.EditorLog ("FB: Successfully Initialized the Facebook SDK");
				CSharpUtil.EditorLog ("FB: We did not signal ActivateApp for FNA Automatic Events");
			}

			CSharpUtil.EditorLog ("FlagComplete:InitCallback");
			FlagListener.FlagComplete(ref initFB);

		}

		void OnHideUnity(bool isGameShown) {
			InitCallback();
		}


		void OnFBEventLogged(LionGameEvent gameEvent) {

			if (initFB) {
				LionAnalytics.LogEvent (gameEvent, true);
			} else {
				_EventQueueFB.Enqueue (gameEvent);
			}
		}
		#endregion

		#region [adjust]

		static Queue<LionGameEvent> _EventQueueAdjust;

		bool IsAppTracking;

		public void InitAdjust() {

			_EventQueueAdjust = new Queue<LionGameEvent>();

			LionSettings.instance.advertiserIDCollectionEnabled = true;
			LionAnalytics.AddEventDelegate(OnAdjustEventLogged);

			string adjustToken = adjustAppTokenAND;

			#if UNITY_ANDROID
			adjustToken = adjustAppTokenAND;
			#elif UNITY_IPHONE
			adjustToken = adjustAppTokenIOS;
			#endif

			string environment = AdjustEnvironment.Production;
				
			CSharpUtil.EditorLog ("InitAdjust");
		
			AdjustConfig config = new AdjustConfig (adjustToken, environment);
			config.LogLevel = AdjustLogLevel.Info;
			config.SendInBackground = true;

			#if UNITY_IOS || UNITY_ANDROID
			config.LaunchDeferredDeeplink = true;
			#endif

			Adjust.InitSdk(config);

			CSharpUtil.EditorLog ("FlagComplete:initAdjust");
			FlagListener.FlagComplete(ref initAdjust);

		}

		void OnAdjustEventLogged(LionGameEvent gameEvent)
		{
			if (initAdjust && IsAppTracking) {
				SendAdjustEvent (gameEvent);
			} else {
				_EventQueueAdjust.Enqueue (gameEvent);
			}
		}


		public void InitAdjustPurchase(bool isSandBox)
		{
			#if UNITY_ANDROID
			// Google Play Store purchase verification callback

			Adjust.AddSessionCallbackParameter("purchase_sandbox", isSandBox ? "1" : "0");


			CSharpUtil.EditorLog ("purchase_sandbox: " + (isSandBox ? "1" : "0"));
			#elif UNITY_IPHONE
			// Apple App Store purchase verification callback
			AdjustPurchase.SetOnAppStorePurchaseVerificationFinishedCallback(OnAppStoreVerificationCallback);
			#endif
		}
		#endregion

		#region [Firebase]

		void InitFirebase() {
			
			Debug.Log("InitFirebaseAndCheckDependencies ");
			Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {

				Debug.Log("InitFirebaseAndCheckDependencies 이그제큐트 ~~ ");

				var dependencyStatus = task.Result;
				if (dependencyStatus == Firebase.DependencyStatus.Available) {

					Firebase.FirebaseApp app = Firebase.FirebaseApp.DefaultInstance;

					if(typeof(Valrebex.SecureKeyLoader) != null)
					{

						Valrebex.SecureKeyLoader.Loader fbLoader = null;

						try
						{
							fbLoader = Valrebex.SecureKeyLoader.FireBaseOption;

						} catch(Exception e)
						{
							Debug.LogFormat("{0} : {1}",e.Message, e.StackTrace);
						}

						if(fbLoader == null)
						{
							FlagListener.FlagComplete(ref initFirebase);
						}
						else
						{
							Debug.Log("InitFirebaseAndCheckDependencies 이그제큐트 ~~ else ");

							//Firebase App Option Overray
							var firebaseOption = new Firebase.AppOptions
							{
								ApiKey = fbLoader.ApiKey,
								AppId = fbLoader.AppId,
								ProjectId = fbLoader.ProjectId,
								StorageBucket = fbLoader.StorageBucket,
							};

							if (Firebase.FirebaseApp.DefaultInstance == null)
							{
								Firebase.FirebaseApp.Create(firebaseOption);
							}
							else
							{
								Firebase.FirebaseApp.DefaultInstance.Destroy();
								Firebase.FirebaseApp.Create(firebaseOption);
							}
						}
					}
				}
				else {
					Debug.LogError(System.String.Format("Could not resolve all Firebase dependencies: {0}", dependencyStatus));
				}

				Debug.Log("InitFirebaseAndCheckDependencies 이그제큐트 ~~ 이닛 파이어베이스 트루 ");

				FlagListener.FlagComplete(ref initFirebase);

			});
		}


		void LogFirebaseEvent(LionGameEvent eventData) {


			bool LogToFirebase = true;

			// For the case of a monetization event being sent to Firebase
			if (eventData.eventType == LionEventType.MONETIZATION) {
				LogToFirebase = LionSettings.instance.sendPurchaseEventsToFirebase;
			} else if (eventData.eventType == LionEventType.ATTRIBUTION) {
				LogToFirebase = LionSettings.instance.adjustForwardToFirebase;
			}

			if (!LogToFirebase) {
				return;
			}

			// In the case of an attribution, will still log to Firebase if Adjust attribution was not detected
			if (eventData.eventType == LionEventType.ATTRIBUTION && !((AttributionGameEvent)eventData).wasInstallReported) {
				LogToFirebase = LionSettings.instance.fbForwardToFirebaseIfAdjustUnavailable;
			}

			if (!LogToFirebase) {
				return;
			}

			// If we were supposed to log this event to Firebase, apply the game event to the Firebase event logger
			if (eventData.eventType == LionEventType.MONETIZATION) {
				PurchaseGameEvent purchaseEvent = (PurchaseGameEvent)eventData;

				Parameter priceParameter = new Parameter ("price", purchaseEvent.price);
				Parameter currencyParameter = new Parameter ("currency", purchaseEvent.isoCurrencyCode);
				Parameter orderIDParameter = new Parameter ("transaction_id", purchaseEvent.orderID);
				Parameter productIDParameter = new Parameter ("productID", purchaseEvent.transactionID);

				if (purchaseEvent.currencyID == "USD") {
					FirebaseAnalytics.LogEvent(purchaseEvent.eventName, new []{ priceParameter, orderIDParameter, new Parameter("wasPurchaseSuccessful", purchaseEvent.wasPurchaseSuccessful ? 1 : 0)});
					FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAddPaymentInfo, new []{ priceParameter, orderIDParameter});
					FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPurchase, new []{ priceParameter, productIDParameter, currencyParameter});            
				} else {
					FirebaseAnalytics.LogEvent(purchaseEvent.eventName, new []{ priceParameter, orderIDParameter, currencyParameter, new Parameter("wasPurchaseSuccessful", purchaseEvent.wasPurchaseSuccessful ? 1 : 0)});
					FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAddPaymentInfo, new []{ priceParameter, orderIDParameter, currencyParameter});
					FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPurchase, new []{ priceParameter, productIDParameter, currencyParameter});
				}
			}
			else {
				FirebaseAnalytics.LogEvent(eventData.eventName, eventData.eventFirebaseParameters);
			}
		}
		#endregion      
	}

}
