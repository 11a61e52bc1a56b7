/*
 * Checks the boot and the lobby across repeated Start calls on the same save folder, where values
 * written through UserDataManager must reappear after a restart. Buttons are pressed with Run
 * commands that call public handlers by name. TextOf and Shown look objects up anew on each call.
 */
using System.Linq;
using com.adjust.sdk;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The boot, the lobby and its buttons, the notices.</summary>
public class LobbyTests : Play
{
    static UserDataManager User => UserDataManager.Instance;
    static string TextOf(string name) => Scene.Find(name).GetComponent<Text>().text;
    static bool Shown(string name) => Scene.Find(name).activeInHierarchy;

    [Fact]
    public void BootShowsTheLobbyWithTheSavedGoldAndStage()
    {
        Start();
        User.AddGold(250);
        User.SaveStage(4);
        // The second Start boots over the saved gold and stage, so the lobby shows 250 and labels
        // stage 4 as ACT 2 - STAGE 4.
        Start();
        Assert.True(Shown("UILobby"));
        Assert.False(Shown("InitLoading"));
        Assert.Equal("250", TextOf("GoldAmount"));
        Assert.Equal("ACT 2 - STAGE 4", TextOf("StageInfoText"));
    }

    [Fact]
    public void StartPlayHidesTheLobbyAndStartsTheSavedStage()
    {
        Start();
        User.SaveStage(3);
        Run("press UILobby OnStartPlay");
        Assert.False(Shown("UILobby"));
        Assert.Equal(3, StageManager.Instance.GetCurrentStageNo());
    }

    [Fact]
    public void AStageRewardLightsTheCharacterBadgeUntilTheItemIsViewed()
    {
        Start();
        User.SaveStage(3);
        Run("press UILobby OnStartPlay");
        // Winning stage 3 grants character 1. The badge stays lit across a restart until that
        // character is clicked in the inventory.
        WinTheStageInPlay();
        Run("wait 2");
        Run("press UIPlay OnExitPlay");
        Assert.True(User.IsCharacter(1));
        Assert.Equal("0/3", TextOf("ProgressText"));
        Assert.True(Shown("CharacterNotify"));
        Start();
        Assert.True(Shown("CharacterNotify"));

        Run("press UILobby OnInventory");
        Run("press character_1 OnClick");
        Assert.False(Scene.Find("CharacterNotify").activeSelf);
    }

    [Fact]
    public void RefusedRemoveAdsShowsTheFailureNoticeForAWhile()
    {
        Start();
        // The store refuses to pay, so the failure notice shows, the button stays, and the saved
        // state remains 0. After 2 seconds the notice hides.
        Run("press UILobby OnBuyRemoveAds");
        Assert.True(Shown("NotifyPurchaseFail"));
        Assert.True(Shown("ButtonRemoveAds"));
        Assert.Equal(0, User.GetRemoveAdsState());
        Run("wait 2");
        Assert.False(Shown("NotifyPurchaseFail"));
        Assert.Contains("Purchase failed", Run("press UILobby OnBuyRemoveAds"));
        // No typed line reaches past the store: only public handlers on a UI object on screen.
        Assert.StartsWith("error: Managers is not a UI object", Run("press Managers SetRemoveAdsState"));
        Assert.StartsWith("error: UILobby has no public handler", Run("press UILobby SetColor 1"));
        Assert.Equal(0, User.GetRemoveAdsState());
    }

    [Fact]
    public void PaidRemoveAdsIsSavedAndTheButtonStaysGoneAfterARestart()
    {
        Start();
        // Counting events with revenue 0.99 before the purchase means only the one this purchase
        // adds is checked.
        int tracked = Adjust.TrackedEvents.Count(e => e.Revenue == 0.99);
        // TestPays is static, so the finally block resets it even if the press throws, keeping
        // other tests on the refusing store.
        StandardPurchasingModule.TestPays = true;
        try { Run("press UILobby OnBuyRemoveAds"); }
        finally { StandardPurchasingModule.TestPays = false; }
        Assert.True(Shown("NotifyPurchaseComplete"));
        Assert.False(Shown("ButtonRemoveAds"));
        Assert.Equal(tracked + 1, Adjust.TrackedEvents.Count(e => e.Revenue == 0.99));
        Start();
        Assert.False(Shown("ButtonRemoveAds"));
    }

    [Fact]
    public void DebugStageButtonsMoveTheSavedStageWithinTheStages()
    {
        Start();
        // Prev at stage 1 stays at 1. Ten Next presses stop at the stage count, which is labelled
        // ACT 2 - STAGE 5.
        Run("press UILobby OnPrevStage");
        Assert.Equal(1, User.PlayStage);
        for (int i = 0; i < 10; i++)
            Run("press UILobby OnNextStage");
        Assert.Equal(StageManager.Instance.GetStageCount(), User.PlayStage);
        Assert.Equal("ACT 2 - STAGE 5", TextOf("StageInfoText"));
    }

    [Fact]
    public void LogWindowOpensFromTheLobby()
    {
        Start();
        Run("press UILobby OnLionKitInfo");
        Assert.NotNull(Object.FindObjectOfType<LionStudios.Runtime.Debugging.LionLogger>());
    }

    [Fact]
    public void APickedUpStuffIsShownByTheGotItemEffect()
    {
        Start();
        // SetStuffInfo picks the stuff that GetStuff then shows, so stuff 3 gives the sprite
        // stuff_3.
        UIManager.Instance.SetStuffInfo(3);
        UIManager.Instance.GetStuff();
        Assert.True(Shown("StuffGet"));
        Assert.Equal("stuff_3", Scene.Find("StuffGetImage").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void GradientRunsFromTheFirstColourToTheSecondAlongTheAngle()
    {
        var gradient = new GameObject("Text").AddComponent<UITextGradient>();
        gradient.m_color1 = Color.red;
        gradient.m_color2 = Color.green;
        gradient.m_angle = 90f;
        var vh = new VertexHelper();
        // Three vertices at y = 0, 5 and 10 with a 90 degree angle sit at 0, 0.5 and 1 along the
        // gradient. The middle vertex therefore gets the halfway blend of red and green.
        foreach (var y in new[] { 0f, 5f, 10f })
            vh.AddVert(new UIVertex { position = new Vector3(3f, y, 0f) });
        gradient.ModifyMesh(vh);
        var v = new UIVertex();
        vh.PopulateUIVertex(ref v, 0);
        Assert.Equal((Color32)Color.red, v.color);
        vh.PopulateUIVertex(ref v, 1);
        Assert.Equal((Color32)Color.Lerp(Color.red, Color.green, 0.5f), v.color);
        vh.PopulateUIVertex(ref v, 2);
        Assert.Equal((Color32)Color.green, v.color);
    }
}
