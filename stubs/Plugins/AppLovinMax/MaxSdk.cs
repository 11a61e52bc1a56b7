// Stand-in for the AppLovin MAX Unity SDK, written from the game's callers (MAX's callback style: (adUnitId),
// (adUnitId, errorCode), (adUnitId, reward)). A plain service: it logs what it is asked and answers at once. The ads
// themselves are shown through the LionStudios.Ads stand-in, with the logic below (AdStandIn): loaded; then displayed,
// reward (rewarded ads: a shown ad counts as watched), hidden. Host switch MaxSdk.AdsReady = false: no ad is ready
// (loads fail with no fill, shows fail to display).
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaxSdkBase
{
	public const int NoFillErrorCode = 204;
	public const int AdNotReadyErrorCode = -24;

	public struct Reward
	{
	}

	public class SdkConfiguration
	{
		public bool IsSuccessfullyInitialized;
	}
}

public class MaxSdk : MaxSdkBase
{
	/// <summary>Host switch: false makes no ad be ready (the LionStudios.Ads stand-in asks it). Default true.</summary>
	public static bool AdsReady = true;

	/// <summary>Initializes at once and raises MaxSdkCallbacks.OnSdkInitializedEvent.</summary>
	public static void InitializeSdk()
	{
		Debug.Log("[MAX] InitializeSdk");
		MaxSdkCallbacks.OnSdkInitializedEvent?.Invoke(new SdkConfiguration { IsSuccessfullyInitialized = true });
	}

	public static void ShowMediationDebugger() => Debug.Log("[MAX] ShowMediationDebugger");
}

/// <summary>MAX's callbacks; register with +=.</summary>
public static class MaxSdkCallbacks
{
	public static Action<MaxSdkBase.SdkConfiguration> OnSdkInitializedEvent;
}

/// <summary>The ad logic of the LionStudios.Ads stand-in: which ad units hold a loaded ad.</summary>
internal static class AdStandIn
{
	static readonly HashSet<string> loaded = new HashSet<string>();

	internal static bool IsReady(string adUnitId) => MaxSdk.AdsReady && loaded.Contains(adUnitId);

	internal static void Load(string format, string adUnitId, Action<string> onLoaded, Action<string, int> onLoadFailed)
	{
		if (MaxSdk.AdsReady)
		{
			Debug.Log("[Ads] " + format + " loaded: " + adUnitId);
			loaded.Add(adUnitId);
			onLoaded?.Invoke(adUnitId);
		}
		else
		{
			Debug.Log("[Ads] " + format + " load failed (no fill): " + adUnitId);
			loaded.Remove(adUnitId);
			onLoadFailed?.Invoke(adUnitId, MaxSdkBase.NoFillErrorCode);
		}
	}

	/// <summary>Shows a loaded ad: displayed, reward (rewarded ads), hidden; an ad that is not ready fails to display.</summary>
	internal static void Show(string format, string adUnitId, bool rewarded, Action<string> onDisplayed, Action<string, int> onFailedToDisplay,
		Action<string, MaxSdkBase.Reward> onReward, Action<string> onHidden)
	{
		if (!IsReady(adUnitId))
		{
			Debug.Log("[Ads] " + format + " not ready: " + adUnitId);
			onFailedToDisplay?.Invoke(adUnitId, MaxSdkBase.AdNotReadyErrorCode);
			return;
		}
		loaded.Remove(adUnitId);
		Debug.Log("[Ads] " + format + " shown: " + adUnitId);
		onDisplayed?.Invoke(adUnitId);
		if (rewarded) onReward?.Invoke(adUnitId, new MaxSdkBase.Reward());
		onHidden?.Invoke(adUnitId);
	}
}
