using System;
using System.Collections;
using UnityEngine;

public class AppLovinManager : MonoBehaviourSingleton<AppLovinManager>
{
    private LionStudios.Ads.ShowAdRequest _ShowRewardedAdRequest;
    private LionStudios.Ads.ShowAdRequest _ShowInterAdRequest;
    private LionStudios.Ads.ShowAdRequest _ShowBannerAdRequest;
    private LionStudios.Ads.LoadCallbackRequest _LoadCallbackRewardedAdRequest;
    private LionStudios.Ads.LoadCallbackRequest _LoadCallbackInterAdRequest;
    private LionStudios.Ads.LoadCallbackRequest _LoadCallbackBannerAdRequest;
	Action<int> callbackIntertitial;
    Action<int> callbackRewardVideo;
    Action<int> callbackRewardVideoReady;
    /// <summary>
    /// -1 serves as the reward result before any ad outcome is recorded.
    /// </summary>
    int rewardResult = -1;
    int retryCount = 0;
    int retryInterstitalCount = 0;
    bool callbackLoadAndShow;

    bool isInitializeAds;
    private void Start()
    {

    }
    public void InitializeAds(Action<bool> finish)
    {
    }
    public void LoadAds()
    {
    }

    void BannerAd_OnLoaded(string adUnitId)
    {
    }

    void BannerAd_OnLoadFailed(string adUnitId, int error)
    {
    }
    public void ShowBannerAd()
    {
    }
    public void HIdeBannerAd()
    {
    }
    void InterAd_OnLoaded(string adUnitId)
    {
    }

    void InterAd_OnLoadFailed(string adUnitId, int error)
    {
    }

    void InterAd_OnDisplayed(string adUnitId)
    {
    }

    void InterAd_OnHidden(string adUnitId)
    {
    }

    void InterAd_OnFailedToDisplay(string adUnitId, int error)
    {
    }
    void LoadInterstitialAd()
    {
    }
    public void ShowInterAd(AdsType _adsType, System.Action<int> callback)
    {
    }
    /// <summary>
    /// Fires the readiness callback with 1 on every rewarded load, if a caller has registered one.
    /// </summary>
    void RewardAd_OnLoaded(string adUnitId)
    {
        if (callbackRewardVideoReady != null)
            callbackRewardVideoReady(1);
    }

    void RewardAd_OnLoadFailed(string adUnitId, int error)
    {
    }

    void RewardAd_OnDisplayed(string adUnitId)
    {
    }

    void RewardAd_OnHidden(string adUnitId)
    {
    }

    void RewardAd_OnFailedToDisplay(string adUnitId, int error)
    {
    }

    void OnReceivedReward(string adUnitId, MaxSdkBase.Reward reward)
    {
    }

    void LoadRewardedAd()
    {
    }
    public void ShowRewardAd(AdsType _adsType, System.Action<int> callback)
    {
    }
    /// <summary>
    /// Realtime wait, so the callback still runs while the game is paused by timeScale during an
    /// ad.
    /// </summary>
    IEnumerator ShowWait(float time, System.Action callback)
    {
        yield return new WaitForSecondsRealtime(time);

        if (callback != null)
            callback();
    }
}
