/*
 * Checks the consent prompt in BribeNor. Initialize with an applying status opens the prompt,
 * while the other statuses either complete or report without it. Choices made in the prompt are
 * read back after a later Start on the same save folder. Presses and link clicks go through Run,
 * as a player would make them.
 */
using Host;
using LionStudios.GDPR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The GDPR consent prompt.</summary>
public class GdprTests : Play
{
    /// <summary>The boot asks where GDPR applies; these starts learn another status.</summary>
    void StartWithoutTheBootPrompt()
    {
        Start();
        // Removing the clone left by the boot lets these tests assert that Initialize itself
        // creates no prompt.
        Object.DestroyImmediate(Scene.Find("BribeNor(Clone)"));
    }

    [Fact]
    public void FirstRunAsksAndTheNextRunReadsTheChoicesWithoutAsking()
    {
        Start();
        BribeNor.Initialize(UserStatus.Applies);
        Assert.True(BribeNor.Active);
        Assert.Equal(GDPRSettings.Get().appName, Scene.Find("Title").GetComponent<Text>().text);

        Run("press BribeNor(Clone) ShowPrompt 1");
        var analytics = Scene.Find("AnalyticsToggle").GetComponent<LionStudios.GDPR.Toggle>();
        ((IPointerClickHandler)analytics).OnPointerClick(null);
        Assert.True(analytics.on.activeSelf);
        // Only analytics is switched on when Accept is pressed. The later Start reads exactly that
        // back: analytics granted, ads refused.
        Run("press BribeNor(Clone) Accept true");
        Assert.False(BribeNor.Active);

        // Start runs again over the same Data folder, so the stored choices remain and Initialize
        // completes without reopening the prompt.
        Start();
        BribeNor.Initialize(UserStatus.Applies);
        Assert.False(BribeNor.Active);
        Assert.True(BribeNor.Completed);
        Assert.True(BribeNor.AnalyticsConsentGranted);
        Assert.False(BribeNor.AdConsentGranted);
    }

    [Fact]
    public void WhereGdprDoesNotApplyThePromptNeverOpensAndConsentsCount()
    {
        StartWithoutTheBootPrompt();
        BribeNor.Initialize(UserStatus.DoesNotApply);
        Assert.False(BribeNor.Active);
        Assert.Null(Scene.Find("BribeNor(Clone)"));
        Assert.True(BribeNor.Completed && BribeNor.AdConsentGranted && BribeNor.AnalyticsConsentGranted);
    }

    [Fact]
    public void UnknownStatusIsReportedWithoutAPrompt()
    {
        StartWithoutTheBootPrompt();
        int unknown = 0;
        System.Action onUnknown = () => unknown++;
        BribeNor.OnGDPRAppliesUnknown += onUnknown;
        BribeNor.Initialize(UserStatus.Unknown);
        // The handler is taken off right after Initialize, so the static event does not keep
        // counting in later tests.
        BribeNor.OnGDPRAppliesUnknown -= onUnknown;
        Assert.Equal(1, unknown);
        Assert.False(BribeNor.Active);
        Assert.Null(Scene.Find("BribeNor(Clone)"));
    }

    [Fact]
    public void EachPrivacyAddressBecomesALinkThatOpensIt()
    {
        Start();
        BribeNor.Show();
        var links = Scene.Find("PrivacyLinksContent").GetComponentsInChildren<PrivacyLink>();
        Assert.Equal(2, links.Length);
        Assert.Equal("Privacy Policy", links[1].transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
        // The label joins both link texts, each with a leading bullet and no separator between
        // them.
        Assert.Equal("• Privacy Policy• Privacy Policy", Scene.Find("PrivacyLinksText").GetComponent<Text>().text);
        Run("click Privacy 2");
        Assert.Contains(Scene.PartnersPrivacyUrl, UnityHost.OpenedUrls);
    }

    [Fact]
    public void AwesomeGrantsBothAndTheBannerShowsAndHides()
    {
        Start();
        BribeNor.Show();
        Run("press BribeNor(Clone) Awesome");
        Assert.True(BribeNor.Completed && BribeNor.AdConsentGranted && BribeNor.AnalyticsConsentGranted);

        BribeNor.GetGDPR().ShowPolicyBanner();
        var banner = Scene.Find("FixItBanner");
        Assert.True(banner.activeSelf);
        Assert.Equal(120f, banner.GetComponent<RectTransform>().sizeDelta.y);
        BribeNor.HideBanner();
        Assert.False(banner.activeSelf);
    }
}
