using System.Linq;
using com.adjust.sdk;
using com.adjust.sdk.purchase;
using Firebase.Analytics;
using Highscore;
using LionStudios;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityInApp;
using Xunit;

/// <summary>Ads, purchases and analytics on their stand-ins.</summary>
public class AdsTests : Play
{
    static AppLovinManager Ads => AppLovinManager.Instance;
    static InAppManager Store => InAppManager.Instance;

    /// <summary>
    /// Twenty frames give the rewarded ad time to close and call back; the result stays 0 if the
    /// callback never ran.
    /// </summary>
    int ShowReward()
    {
        int result = 0;
        Ads.InitializeAds(null);
        Ads.ShowRewardAd(AdsType.RV_GoldDouble, r => result = r);
        UnityHost.RunFrames(20);
        return result;
    }

    [Fact]
    public void RewardedAdWatchedAnswers1()
    {
        Start();
        Assert.Equal(1, ShowReward());
        // A second ad must also answer 1, so a new ad has to be ready after the first one closes.
        Assert.Equal(1, ShowReward()); // the next ad was loaded after the first closed
    }

    [Fact]
    public void RewardedAdWithNoneReadyAnswersMinus1()
    {
        Start();
        MaxSdk.AdsReady = false;
        Assert.Equal(-1, ShowReward());
    }

    [Fact]
    public void InterstitialShowsUntilRemoveAdsIsOwned()
    {
        Start();
        Ads.InitializeAds(null);
        int result = 0;
        Ads.ShowInterAd(AdsType.Inter, r => result = r);
        // No frames ran between the call and this check, so the interstitial answered at once.
        Assert.Equal(1, result);

        UserDataManager.Instance.SetRemoveAdsState();
        UnityHost.RunFrames(1);
        Ads.ShowInterAd(AdsType.Inter, r => result = r);
        Assert.Equal(-1, result);
        Ads.ShowBannerAd();
        // The banner is judged only by the output of the next frame, which must not contain the
        // banner message.
        Assert.DoesNotContain("banner shown", Run("frames 1"));
    }

    [Fact]
    public void APaidBuyFailsWhenItsValidationFailsAndAnUnknownProductIsRefused()
    {
        Start();
        Store.Init();
        StandardPurchasingModule.TestPays = true;
        int code = 0;
        // Payment goes through but the receipt check is forced to fail, so the buy must answer -2
        // and grant nothing.
        AdjustPurchase.TestVerificationState = ADJPVerificationState.ADJPVerificationStateFailed;
        Store.BuyRemoveAds((c, m) => code = c);
        Assert.Equal(-2, code);
        Assert.Equal(0, UserDataManager.Instance.GetRemoveAdsState());
        Store.BuyProductID("999", (c, m) => code = c);
        Assert.Equal(-1, code);
    }

    [Fact]
    public void AnalyticsStartQueuesEventsUntilFinishThenSendsThem()
    {
        Start();
        bool finished = false;
        Analytics.Instance.InitializePrev();
        Analytics.Instance.Initialize(true, () => finished = true);
        LionAnalytics.LogEvent(new LionGameEvent { eventName = "svc_before" }, false);
        // Initialize has not called back yet, so the event must still be held back from Adjust.
        Assert.DoesNotContain(Adjust.TrackedEvents, e => e.EventToken == "svc_before");

        // This waits up to 200 frames with 5 ms sleeps between them, so finishing gets real time
        // as well as frames.
        for (int i = 0; i < 200 && !finished; i++) { UnityHost.Frame(); System.Threading.Thread.Sleep(5); }
        Assert.True(finished);
        Assert.Contains(Adjust.TrackedEvents, e => e.EventToken == "svc_before");

        LionAnalytics.LogEvent(new LionGameEvent { eventName = "svc_after" }, false);
        Assert.Contains(Adjust.TrackedEvents, e => e.EventToken == "svc_after");
        lock (FirebaseAnalytics.LoggedEvents) Assert.Contains("svc_after", FirebaseAnalytics.LoggedEvents);
    }
}
