// Stand-in for the AppLovin MAX Unity SDK, written from the game's callers (MAX's callback style: (adUnitId),
// (adUnitId, errorCode), (adUnitId, reward)). A plain service: it logs what it is asked and answers at once through the
// registered callbacks in the SDK's order: loaded; then displayed, reward (rewarded ads: a shown ad counts as watched),
// hidden. Host switch MaxSdk.AdsReady = false: no ad is ready (loads fail with no fill, shows fail to display).
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaxSdkBase
{
	public const int NoFillErrorCode = 204;
	public const int AdNotReadyErrorCode = -24;

	public struct Reward
	{
		public string Label;
		public int Amount;
	}

	public class SdkConfiguration
	{
		public bool IsSuccessfullyInitialized;
	}

	public enum BannerPosition { TopCenter, BottomCenter }
}

public class MaxSdk : MaxSdkBase
{
	/// <summary>Host switch: false makes no ad be ready (also for the LionStudios.Ads stand-in). Default true.</summary>
	public static bool AdsReady = true;
	static bool initialized;

	public static void SetSdkKey(string sdkKey) { Debug.Log("[MAX] SetSdkKey"); }

	/// <summary>Initializes at once and raises MaxSdkCallbacks.OnSdkInitializedEvent.</summary>
	public static void InitializeSdk()
	{
		Debug.Log("[MAX] InitializeSdk");
		initialized = true;
		MaxSdkCallbacks.OnSdkInitializedEvent?.Invoke(new SdkConfiguration { IsSuccessfullyInitialized = true });
	}

	public static bool IsInitialized() => initialized;

	public static void LoadInterstitial(string adUnitId) => AdStandIn.Load("interstitial", adUnitId, MaxSdkCallbacks.OnInterstitialLoadedEvent, MaxSdkCallbacks.OnInterstitialLoadFailedEvent);
	public static bool IsInterstitialReady(string adUnitId) => AdStandIn.IsReady(adUnitId);
	public static void ShowInterstitial(string adUnitId) => AdStandIn.Show("interstitial", adUnitId, false, MaxSdkCallbacks.OnInterstitialDisplayedEvent, MaxSdkCallbacks.OnInterstitialAdFailedToDisplayEvent, null, MaxSdkCallbacks.OnInterstitialHiddenEvent);

	public static void LoadRewardedAd(string adUnitId) => AdStandIn.Load("rewarded", adUnitId, MaxSdkCallbacks.OnRewardedAdLoadedEvent, MaxSdkCallbacks.OnRewardedAdLoadFailedEvent);
	public static bool IsRewardedAdReady(string adUnitId) => AdStandIn.IsReady(adUnitId);
	public static void ShowRewardedAd(string adUnitId) => AdStandIn.Show("rewarded", adUnitId, true, MaxSdkCallbacks.OnRewardedAdDisplayedEvent, MaxSdkCallbacks.OnRewardedAdFailedToDisplayEvent, MaxSdkCallbacks.OnRewardedAdReceivedRewardEvent, MaxSdkCallbacks.OnRewardedAdHiddenEvent);

	/// <summary>Creates and loads a banner (OnBannerAdLoadedEvent or OnBannerAdLoadFailedEvent); it shows once ShowBanner is called.</summary>
	public static void CreateBanner(string adUnitId, BannerPosition position) => AdStandIn.Load("banner", adUnitId, MaxSdkCallbacks.OnBannerAdLoadedEvent, MaxSdkCallbacks.OnBannerAdLoadFailedEvent);
	public static void ShowBanner(string adUnitId) => Debug.Log("[MAX] ShowBanner " + adUnitId);
	public static void HideBanner(string adUnitId) => Debug.Log("[MAX] HideBanner " + adUnitId);

	public static void ShowMediationDebugger() => Debug.Log("[MAX] ShowMediationDebugger");
}

/// <summary>MAX's callbacks; register with +=.</summary>
public static class MaxSdkCallbacks
{
	public static Action<MaxSdkBase.SdkConfiguration> OnSdkInitializedEvent;

	public static Action<string> OnInterstitialLoadedEvent;
	public static Action<string, int> OnInterstitialLoadFailedEvent;
	public static Action<string> OnInterstitialDisplayedEvent;
	public static Action<string, int> OnInterstitialAdFailedToDisplayEvent;
	public static Action<string> OnInterstitialHiddenEvent;

	public static Action<string> OnRewardedAdLoadedEvent;
	public static Action<string, int> OnRewardedAdLoadFailedEvent;
	public static Action<string> OnRewardedAdDisplayedEvent;
	public static Action<string, int> OnRewardedAdFailedToDisplayEvent;
	public static Action<string, MaxSdkBase.Reward> OnRewardedAdReceivedRewardEvent;
	public static Action<string> OnRewardedAdHiddenEvent;

	public static Action<string> OnBannerAdLoadedEvent;
	public static Action<string, int> OnBannerAdLoadFailedEvent;
}

/// <summary>The ad logic shared by the MAX and LionStudios.Ads stand-ins: which ad units hold a loaded ad.</summary>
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
		if (rewarded) onReward?.Invoke(adUnitId, new MaxSdkBase.Reward { Label = "reward", Amount = 1 });
		onHidden?.Invoke(adUnitId);
	}
}
