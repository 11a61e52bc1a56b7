// Stand-in for the Lion Studios SDK's ads (namespace LionStudios.Ads), written from the game's callers. It wraps the
// AppLovin MAX stand-in: the same answers, in the SDK's order (loaded; displayed, reward, hidden), through the requests'
// callbacks, and the same host switch MaxSdk.AdsReady = false (no ad ready).
using System;

namespace LionStudios.Ads
{
	/// <summary>What to call back while an ad loads (adUnitId; adUnitId, errorCode).</summary>
	public class LoadCallbackRequest
	{
		public Action<string> OnLoaded;
		public Action<string, int> OnLoadFailed;
	}

	/// <summary>A request to show an ad at a placement, with what to call back while it shows.</summary>
	public class ShowAdRequest
	{
		public string Placement;
		public Action<string> OnDisplayed;
		public Action<string, int> OnFailedToDisplay;
		public Action<string, MaxSdkBase.Reward> OnReceivedReward;
		public Action<string> OnHidden;
	}

	public static class Interstitial
	{
		const string AdUnitId = "lion-interstitial";
		public static bool IsAdReady => AdStandIn.IsReady(AdUnitId);
		public static void Load(LoadCallbackRequest request) => AdStandIn.Load("interstitial", AdUnitId, request?.OnLoaded, request?.OnLoadFailed);
		public static void Show(ShowAdRequest request) => AdStandIn.Show("interstitial " + request.Placement, AdUnitId, false, request.OnDisplayed, request.OnFailedToDisplay, null, request.OnHidden);
	}

	public static class RewardedAd
	{
		const string AdUnitId = "lion-rewarded";
		public static bool IsAdReady => AdStandIn.IsReady(AdUnitId);
		public static void Load(LoadCallbackRequest request) => AdStandIn.Load("rewarded", AdUnitId, request?.OnLoaded, request?.OnLoadFailed);
		public static void Show(ShowAdRequest request) => AdStandIn.Show("rewarded " + request.Placement, AdUnitId, true, request.OnDisplayed, request.OnFailedToDisplay, request.OnReceivedReward, request.OnHidden);
	}

	/// <summary>Load, then Show (displayed once) and Hide.</summary>
	public static class Banner
	{
		const string AdUnitId = "lion-banner";
		public static void Load(LoadCallbackRequest request) => AdStandIn.Load("banner", AdUnitId, request?.OnLoaded, request?.OnLoadFailed);
		public static void Show(ShowAdRequest request)
		{
			if (!AdStandIn.IsReady(AdUnitId)) { UnityEngine.Debug.Log("[Ads] banner not ready"); request.OnFailedToDisplay?.Invoke(AdUnitId, MaxSdkBase.AdNotReadyErrorCode); return; }
			UnityEngine.Debug.Log("[Ads] banner shown " + request.Placement);
			request.OnDisplayed?.Invoke(AdUnitId);
		}
		public static void Hide() => UnityEngine.Debug.Log("[Ads] banner hidden");
	}
}
