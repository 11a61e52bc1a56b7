using System;
using com.adjust.sdk;
using LionStudios;
using Highscore.Event;
#if UNITY_IPHONE
using com.adjust.sdk.purchase;
#endif

namespace Highscore
{
	public partial class Analytics
	{
		private bool initAdjust = false;
		private bool initFirebase = false;
		private bool appTracking = false;
		private bool isInitializing = false;

		/// <summary>
		/// App tracking (IsAppTracking) waits until the start completes; Adjust events are queued until then.
		/// </summary>
		void BeginInitialize(bool appTracking) {
			this.appTracking = appTracking;
			IsAppTracking = false;
			isInitializing = true;
		}

		/// <summary>
		/// Once Facebook, Adjust and Firebase have all started (Firebase answers on another thread): events go on to
		/// Firebase, app tracking starts, the queued events are sent, then finish is called, on the main thread.
		/// </summary>
		void Update() {

			if (!isInitializing || !initFB || !FlagListener.IsComplete(ref initAdjust) || !FlagListener.IsComplete(ref initFirebase)) {
				return;
			}

			isInitializing = false;

			LionAnalytics.AddEventDelegate(LogFirebaseEvent);
			IsAppTracking = appTracking;

			while (_EventQueueFB.Count > 0) {
				LionAnalytics.LogEvent(_EventQueueFB.Dequeue(), true);
			}
			while (IsAppTracking && _EventQueueAdjust != null && _EventQueueAdjust.Count > 0) {
				SendAdjustEvent(_EventQueueAdjust.Dequeue());
			}

			CSharpUtil.EditorLog("Analytics: initialized");
			if (finishFB != null) {
				finishFB();
			}
		}

		/// <summary>
		/// The Lion event as an Adjust event named like it; a purchase carries its revenue.
		/// </summary>
		void SendAdjustEvent(LionGameEvent gameEvent) {

			AdjustEvent adjustEvent = new AdjustEvent(gameEvent.eventName);

			PurchaseGameEvent purchaseEvent = gameEvent as PurchaseGameEvent;
			if (purchaseEvent != null && purchaseEvent.wasPurchaseSuccessful) {
				adjustEvent.SetRevenue(purchaseEvent.price, purchaseEvent.isoCurrencyCode);
			}

			Adjust.TrackEvent(adjustEvent);
		}

#if UNITY_IPHONE
		void OnAppStoreVerificationCallback(ADJPVerificationInfo verificationInfo) {
			CSharpUtil.EditorLog("AppStore verification: " + verificationInfo.VerificationState + " " + verificationInfo.Message);
		}
#endif
	}
}
