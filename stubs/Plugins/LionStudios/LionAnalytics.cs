// Stand-in for the Lion Studios SDK's analytics (namespace LionStudios), written from the game's callers. It keeps the
// delegates given, initializes Facebook (raising the FB-initialized delegates with true) and hands each logged event to
// the event delegates.
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Firebase.Analytics;
using UnityEngine;

namespace LionStudios
{
	public enum LionEventType { GAME, MONETIZATION, ATTRIBUTION }

	public class LionGameEvent
	{
		public LionEventType eventType;
		public string eventName;
		public Parameter[] eventFirebaseParameters = new Parameter[0];
	}

	public class AttributionGameEvent : LionGameEvent
	{
		public bool wasInstallReported;
		public AttributionGameEvent() { eventType = LionEventType.ATTRIBUTION; }
	}

	public class PurchaseGameEvent : LionGameEvent
	{
		public double price;
		public string isoCurrencyCode;
		public string orderID;
		public string transactionID;
		public string currencyID;
		public bool wasPurchaseSuccessful;
		public PurchaseGameEvent() { eventType = LionEventType.MONETIZATION; }
	}

	/// <summary>Told of each attribution event logged.</summary>
	public interface IAttributionTrackingDelegate
	{
		void OnAttribution(AttributionGameEvent attributionEvent);
	}

	public class LionSettings
	{
		public static LionSettings instance { get; } = new LionSettings();
		public bool advertiserIDCollectionEnabled;
		public bool sendPurchaseEventsToFirebase = true;
		public bool adjustForwardToFirebase = true;
		public bool fbForwardToFirebaseIfAdjustUnavailable = true;
	}

	public static class LionAnalytics
	{
		static readonly List<IAttributionTrackingDelegate> attributionDelegates = new List<IAttributionTrackingDelegate>();
		static readonly List<Action<LionGameEvent>> eventDelegates = new List<Action<LionGameEvent>>();
		static readonly List<Action<bool>> fbInitializedDelegates = new List<Action<bool>>();
		static bool dispatching;

		/// <summary>Host switch (the stand-in's own): a new run of the game, so the delegates of the last run's objects are
		/// forgotten and Facebook starts again.</summary>
		public static void ResetForNewRun()
		{
			attributionDelegates.Clear();
			eventDelegates.Clear();
			fbInitializedDelegates.Clear();
			FB.IsInitialized = false;
		}

		public static void AddAttributionTrackingDelegate(IAttributionTrackingDelegate trackingDelegate) => attributionDelegates.Add(trackingDelegate);
		public static void AddEventDelegate(Action<LionGameEvent> eventDelegate) => eventDelegates.Add(eventDelegate);

		/// <summary>Registers a delegate for Facebook's initialization; if Facebook is already initialized it is called at once.</summary>
		public static void AddFBInitializedDelegate(Action<bool> fbInitialized)
		{
			fbInitializedDelegates.Add(fbInitialized);
			if (FB.IsInitialized) fbInitialized(true);
		}

		/// <summary>Starts the SDK without attribution tracking; the first call initializes Facebook.</summary>
		public static void InitializeWithoutTracking()
		{
			Debug.Log("[Lion] InitializeWithoutTracking");
			if (FB.IsInitialized) return;
			FB.IsInitialized = true;
			foreach (var d in fbInitializedDelegates.ToArray()) d(true);
		}

		/// <summary>Logs the event (sendToFacebook: also to Facebook, here only noted in the log) and hands it to every event
		/// delegate (an attribution event also to the attribution delegates). A delegate that logs the event again, to send
		/// it on, is logged without a second round of delegates.</summary>
		public static void LogEvent(LionGameEvent gameEvent, bool sendToFacebook)
		{
			Debug.Log("[Lion] LogEvent " + gameEvent.eventType + " " + gameEvent.eventName + (sendToFacebook ? " (to Facebook)" : ""));
			if (dispatching) return;
			dispatching = true;
			try
			{
				foreach (var d in eventDelegates.ToArray()) d(gameEvent);
				if (gameEvent is AttributionGameEvent a)
					foreach (var d in attributionDelegates.ToArray()) d.OnAttribution(a);
			}
			finally { dispatching = false; }
		}
	}
}
