// Stand-in for the Adjust Unity SDK (com.adjust.sdk), written from the game's callers: the config keeps its values,
// the SDK logs what it is asked and records the events tracked.
using System.Collections.Generic;
using UnityEngine;

namespace com.adjust.sdk
{
	/// <summary>The environments as the strings the game passes to AdjustConfig.</summary>
	public static class AdjustEnvironment
	{
		public const string Production = "production";
	}

	public enum AdjustLogLevel { Info }

	public class AdjustConfig
	{
		public string AppToken { get; }
		public string Environment { get; }
		public AdjustLogLevel LogLevel { get; set; } = AdjustLogLevel.Info;
		public bool SendInBackground { get; set; }
		public AdjustConfig(string appToken, string environment) { AppToken = appToken; Environment = environment; }
	}

	public class AdjustEvent
	{
		public string EventToken { get; }
		public double? Revenue { get; private set; }
		public string Currency { get; private set; }
		public readonly Dictionary<string, string> CallbackParameters = new Dictionary<string, string>();
		public AdjustEvent(string eventToken) { EventToken = eventToken; }
		public void SetRevenue(double amount, string currency) { Revenue = amount; Currency = currency; }
		public void AddCallbackParameter(string key, string value) { CallbackParameters[key] = value; }
	}

	public static class Adjust
	{
		/// <summary>For tests: the events tracked, in order.</summary>
		public static readonly List<AdjustEvent> TrackedEvents = new List<AdjustEvent>();

		public static void InitSdk(AdjustConfig config)
		{
			Debug.Log("[Adjust] InitSdk " + config.Environment + " (log level " + config.LogLevel + ")");
		}

		public static void TrackEvent(AdjustEvent adjustEvent)
		{
			Debug.Log("[Adjust] TrackEvent " + adjustEvent.EventToken + (adjustEvent.Revenue.HasValue ? " " + adjustEvent.Revenue + " " + adjustEvent.Currency : ""));
			TrackedEvents.Add(adjustEvent);
		}
	}
}
