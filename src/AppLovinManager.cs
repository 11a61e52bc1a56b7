/*
 * Drives the game's ads through the Lion Studios and MAX SDKs: one-time setup, loading, showing
 * and retrying failed loads. InitializeAds builds the reusable request objects whose handlers
 * report back into this class, starts the SDK and loads ads once it succeeds. Rewarded ads always
 * load; interstitial and banner ads load only without remove-ads. Each show method stores a single
 * result callback per ad kind, and that callback later receives 1 or -1 from the display, hide or
 * failure handlers. Failed loads are retried by coroutines after a growing real-time delay.
 */
using System;
using System.Collections;
using UnityEngine;

public class AppLovinManager : MonoBehaviourSingleton<AppLovinManager>
{
    /// <summary>
    /// Built once in InitializeAds and reused by every load and show; the Placement of the two show
    /// requests is overwritten on each show call.
    /// </summary>
    private LionStudios.Ads.ShowAdRequest _ShowRewardedAdRequest;
    private LionStudios.Ads.ShowAdRequest _ShowInterAdRequest;
    private LionStudios.Ads.ShowAdRequest _ShowBannerAdRequest;
    private LionStudios.Ads.LoadCallbackRequest _LoadCallbackRewardedAdRequest;
    private LionStudios.Ads.LoadCallbackRequest _LoadCallbackInterAdRequest;
    private LionStudios.Ads.LoadCallbackRequest _LoadCallbackBannerAdRequest;
	/// <summary>
	/// One pending result callback per ad kind; a new show call replaces whatever is held.
	/// </summary>
	Action<int> callbackIntertitial;
    Action<int> callbackRewardVideo;
    Action<int> callbackRewardVideoReady;
    /// <summary>
    /// Stays -1 unless the SDK reports a reward while the rewarded ad is up; read when the ad
    /// hides.
    /// </summary>
    int rewardResult = -1;
    /// <summary>
    /// Consecutive failed loads, fed to RetryDelay and reset to 0 by a successful load.
    /// </summary>
    int retryCount = 0;
    int retryInterstitalCount = 0;
    /// <summary>
    /// True while a rewarded show is waiting for a load to finish.
    /// </summary>
    bool callbackLoadAndShow;

    bool isInitializeAds;
    private void Start()
    {

    }
    /// <summary>
    /// Runs once: wires the requests to the handlers, starts the SDK, loads the ads, then finish(success).
    /// </summary>
    public void InitializeAds(Action<bool> finish)
    {
        if (isInitializeAds)
        {
            if (finish != null)
                finish(true);
            return;
        }
        // Set before the SDK answers, so a second call during startup gets finish(true) at once.
        isInitializeAds = true;

        _ShowRewardedAdRequest = new LionStudios.Ads.ShowAdRequest { OnDisplayed = RewardAd_OnDisplayed, OnFailedToDisplay = RewardAd_OnFailedToDisplay, OnReceivedReward = OnReceivedReward, OnHidden = RewardAd_OnHidden };
        _ShowInterAdRequest = new LionStudios.Ads.ShowAdRequest { OnDisplayed = InterAd_OnDisplayed, OnFailedToDisplay = InterAd_OnFailedToDisplay, OnHidden = InterAd_OnHidden };
        _ShowBannerAdRequest = new LionStudios.Ads.ShowAdRequest { Placement = "Banner" };
        _LoadCallbackRewardedAdRequest = new LionStudios.Ads.LoadCallbackRequest { OnLoaded = RewardAd_OnLoaded, OnLoadFailed = RewardAd_OnLoadFailed };
        _LoadCallbackInterAdRequest = new LionStudios.Ads.LoadCallbackRequest { OnLoaded = InterAd_OnLoaded, OnLoadFailed = InterAd_OnLoadFailed };
        _LoadCallbackBannerAdRequest = new LionStudios.Ads.LoadCallbackRequest { OnLoaded = BannerAd_OnLoaded, OnLoadFailed = BannerAd_OnLoadFailed };

        // Assigned null first so the lambda can refer to itself and unsubscribe.
        Action<MaxSdkBase.SdkConfiguration> onInitialized = null;
        onInitialized = (config) =>
        {
            // Removing the handler keeps a later init event from loading ads or calling finish
            // again.
            MaxSdkCallbacks.OnSdkInitializedEvent -= onInitialized;
            if (config.IsSuccessfullyInitialized)
                LoadAds();
            if (finish != null)
                finish(config.IsSuccessfullyInitialized);
        };
        MaxSdkCallbacks.OnSdkInitializedEvent += onInitialized;
        MaxSdk.InitializeSdk();
    }
    /// <summary>
    /// Rewarded ads always; banner and interstitial only while remove-ads is not owned.
    /// </summary>
    public void LoadAds()
    {
        LoadRewardedAd();
        if (IsRemoveAds)
            return;
        LoadInterstitialAd();
        LionStudios.Ads.Banner.Load(_LoadCallbackBannerAdRequest);
    }

    bool IsRemoveAds
    {
        get { return UserDataManager.Instance.GetRemoveAdsState() == 1; }
    }

    /// <summary>
    /// Seconds before a failed load is tried again: 2, 4, 8 ... up to 64.
    /// </summary>
    static float RetryDelay(int count)
    {
        // Count 0 gives 1 s, 1 gives 2 s, 3 gives 8 s; 6 and above stay at 64 s.
        return (float)Math.Pow(2, Math.Min(6, count));
    }

    void BannerAd_OnLoaded(string adUnitId)
    {
        Debug.Log("AppLovinManager: banner loaded");
    }

    void BannerAd_OnLoadFailed(string adUnitId, int error)
    {
        Debug.Log("AppLovinManager: banner load failed " + error);
        // Banner retries always wait the longest step, 64 s, instead of counting failures.
        StartCoroutine(ShowWait(RetryDelay(6), () => LionStudios.Ads.Banner.Load(_LoadCallbackBannerAdRequest)));
    }
    public void ShowBannerAd()
    {
        if (!isInitializeAds || IsRemoveAds)
            return;
        LionStudios.Ads.Banner.Show(_ShowBannerAdRequest);
    }
    public void HIdeBannerAd()
    {
        LionStudios.Ads.Banner.Hide();
    }
    void InterAd_OnLoaded(string adUnitId)
    {
        // A fresh failure streak starts again at a 2 s wait.
        retryInterstitalCount = 0;
    }

    void InterAd_OnLoadFailed(string adUnitId, int error)
    {
        retryInterstitalCount++;
        StartCoroutine(ShowWait(RetryDelay(retryInterstitalCount), LoadInterstitialAd));
    }

    void InterAd_OnDisplayed(string adUnitId)
    {
        Debug.Log("AppLovinManager: interstitial displayed");
    }

    void InterAd_OnHidden(string adUnitId)
    {
        // Reports success and preloads the next interstitial.
        CallInterstitial(1);
        LoadInterstitialAd();
    }

    void InterAd_OnFailedToDisplay(string adUnitId, int error)
    {
        CallInterstitial(-1);
        LoadInterstitialAd();
    }
    void LoadInterstitialAd()
    {
        LionStudios.Ads.Interstitial.Load(_LoadCallbackInterAdRequest);
    }
    /// <summary>
    /// callback(1) once the ad closes; callback(-1) at once when none is ready or remove-ads is owned.
    /// </summary>
    public void ShowInterAd(AdsType _adsType, System.Action<int> callback)
    {
        // Stored first so the early -1 below also reaches it through CallInterstitial.
        callbackIntertitial = callback;
        if (!isInitializeAds || IsRemoveAds || !LionStudios.Ads.Interstitial.IsAdReady)
        {
            CallInterstitial(-1);
            return;
        }
        // The ad kind's enum name is sent as the placement.
        _ShowInterAdRequest.Placement = _adsType.ToString();
        LionStudios.Ads.Interstitial.Show(_ShowInterAdRequest);
    }
    void CallInterstitial(int result)
    {
        // Cleared before the call so a callback that starts another show can store its new
        // callback without it being wiped, and so no result is delivered twice.
        Action<int> callback = callbackIntertitial;
        callbackIntertitial = null;
        if (callback != null)
            callback(result);
    }
    void RewardAd_OnLoaded(string adUnitId)
    {
        retryCount = 0;
        // Non-null only while ShowRewardAd waits; its lambda shows the ad that just loaded.
        if (callbackRewardVideoReady != null)
            callbackRewardVideoReady(1);
    }

    /// <summary>
    /// A show that waited for this load gets -1; the load is tried again later.
    /// </summary>
    void RewardAd_OnLoadFailed(string adUnitId, int error)
    {
        retryCount++;
        // Only a show waiting for this load is told -1; clearing the ready callback keeps a later
        // successful load from showing an ad nobody asked for.
        if (callbackLoadAndShow)
        {
            callbackLoadAndShow = false;
            callbackRewardVideoReady = null;
            CallRewardVideo(-1);
        }
        // The load retries whether or not a show was waiting.
        StartCoroutine(ShowWait(RetryDelay(retryCount), LoadRewardedAd));
    }

    void RewardAd_OnDisplayed(string adUnitId)
    {
        // Resets the result so closing without a reward reports -1.
        rewardResult = -1;
    }

    void RewardAd_OnHidden(string adUnitId)
    {
        // The result is read 0.1 s of real time after hiding, so a reward reported within that
        // time still counts as 1.
        StartCoroutine(ShowWait(0.1f, () => CallRewardVideo(rewardResult)));
        LoadRewardedAd();
    }

    void RewardAd_OnFailedToDisplay(string adUnitId, int error)
    {
        CallRewardVideo(-1);
        LoadRewardedAd();
    }

    void OnReceivedReward(string adUnitId, MaxSdkBase.Reward reward)
    {
        rewardResult = 1;
    }

    void LoadRewardedAd()
    {
        LionStudios.Ads.RewardedAd.Load(_LoadCallbackRewardedAdRequest);
    }
    /// <summary>
    /// callback(1) when the ad was watched, -1 when none could be shown. An ad not ready yet is loaded and
    /// shown once loaded.
    /// </summary>
    public void ShowRewardAd(AdsType _adsType, System.Action<int> callback)
    {
        callbackRewardVideo = callback;
        if (!isInitializeAds)
        {
            CallRewardVideo(-1);
            return;
        }
        _ShowRewardedAdRequest.Placement = _adsType.ToString();
        if (LionStudios.Ads.RewardedAd.IsAdReady)
        {
            LionStudios.Ads.RewardedAd.Show(_ShowRewardedAdRequest);
            return;
        }
        // Not ready: the flag and the ready callback make RewardAd_OnLoaded show the ad, or
        // RewardAd_OnLoadFailed report -1.
        callbackLoadAndShow = true;
        callbackRewardVideoReady = (ready) =>
        {
            callbackRewardVideoReady = null;
            callbackLoadAndShow = false;
            LionStudios.Ads.RewardedAd.Show(_ShowRewardedAdRequest);
        };
        LoadRewardedAd();
    }
    void CallRewardVideo(int result)
    {
        Action<int> callback = callbackRewardVideo;
        callbackRewardVideo = null;
        if (callback != null)
            callback(result);
    }
    IEnumerator ShowWait(float time, System.Action callback)
    {
        // Real time, so the wait runs even when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(time);

        if (callback != null)
            callback();
    }
}
