/*
 * Checks the popups opened from the lobby and through UIPopupManager. Closing is not immediate, so
 * each close is followed by a 0.2 second wait before checking that the popup is hidden. Popup
 * state such as owned stuff, sound and rating is checked again after another Start over the same
 * save folder.
 */
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The popups open and close, the stage list, stuff inventory, settings and rating.</summary>
public class PopupTests : Play
{
    static UserDataManager User => UserDataManager.Instance;
    static UIPopupManager Popups => UIManager.Instance.GetPopupManager;
    static string TextOf(string name) => Scene.Find(name).GetComponent<Text>().text;
    static bool Shown(string name) => Scene.Find(name).activeInHierarchy;

    [Theory]
    [InlineData("OnShowStageList", "UIPopup_StageList")]
    [InlineData("OnStuffInven", "UIPopup_StuffInventory")]
    [InlineData("OnSetting", "UIPopup_Setting")]
    [InlineData("OnInventory", "UIPopup_Inventory")]
    public void EachLobbyPopupOpensAndClosesTwice(string handler, string popup)
    {
        Start();
        // Each popup is opened twice to show that a closed popup can reopen. The Loading overlay
        // must not be left on after closing.
        for (int i = 0; i < 2; i++)
        {
            Run("press UILobby " + handler);
            Assert.True(Shown(popup));
            Run("press " + popup + " ClosePopup");
            Run("wait 0.2");
            Assert.False(Shown(popup));
            Assert.False(Shown("Loading"));
        }
    }

    [Fact]
    public void StuffNoticeStaysOpenAfterTheOtherPopupsClose()
    {
        Start();
        Run("press UILobby OnSetting");
        // Opening the stuff notice closes the settings popup, and the notice outlives the wait.
        // Stuff 5 is named stuff_set_1, and the notice opens again after its own close.
        Popups.OpenPopup_StuffNotify(5);
        Run("wait 0.2");
        Assert.False(Shown("UIPopup_Setting"));
        Assert.True(Shown("UIPopup_StuffNotify"));
        Assert.Equal("stuff_set_1", TextOf("StuffNotifyName"));
        Run("press UIPopup_StuffNotify ClosePopup");
        Popups.OpenPopup_StuffNotify(1);
        Run("wait 0.2");
        Assert.True(Shown("UIPopup_StuffNotify"));
    }

    [Fact]
    public void AStagePickedFromTheListStarts()
    {
        Start();
        Run("press UILobby OnShowStageList");
        Assert.True(Shown("UI_ItemStageGroup_1") && Shown("UI_ItemStageGroup_2"));
        // The ADS tab swaps the visible group. Back on Normal, group 2 picks stage 4, which closes
        // both the list and the lobby and starts stage 4.
        Run("press UIPopup_StageList OnSelectADS");
        Assert.True(Shown("UI_ItemStageGroup_ADS"));
        Assert.False(Shown("UI_ItemStageGroup_1"));
        Run("press UIPopup_StageList OnSelectNormal");
        Run("press UI_ItemStageGroup_2 OnSelectStage 4");
        Assert.False(Shown("UIPopup_StageList"));
        Assert.False(Shown("UILobby"));
        Assert.Equal(4, StageManager.Instance.GetCurrentStageNo());
    }

    [Fact]
    public void AStuffIsGotForGoldOnlyWithEnoughGoldAndOwnedOnesComeFirst()
    {
        Start();
        Run("press UILobby OnStuffInven");
        Run("press UI_ItemStageStuff5 OnSelectItem");
        // Stuff 5 costs 550. Get with too little gold shows the notice and buys nothing, while
        // after adding 600 it succeeds, leaving 50 and hiding the Get button.
        Assert.Equal("550", TextOf("StuffPrice"));
        Run("press UIPopup_StuffInventory OnGet");
        Assert.True(Shown("NotifyNotEnoughGold"));
        Assert.False(User.IsStageStuff(5));

        User.AddGold(600);
        Run("press UIPopup_StuffInventory OnGet");
        Assert.True(User.IsStageStuff(5));
        Assert.Equal(50, User.Gold);
        Assert.False(Shown("ButtonGet"));

        Start();
        Assert.True(User.IsStageStuff(5));
        Run("press UILobby OnStuffInven");
        // After a restart, the owned stuff is sorted to the first child of the list.
        Assert.Equal("UI_ItemStageStuff5", Scene.Find("ItemContent").transform.GetChild(0).name);
    }

    [Fact]
    public void SoundOffIsSavedAndAppliedAfterARestart()
    {
        Start();
        Run("press UILobby OnSetting");
        Run("press UIPopup_Setting OnSoundDisable");
        // Sound off sets the listener volume to 0 and keeps it through Start. The popup then shows
        // the off button, and enabling sound restores volume 1.
        Assert.Equal(0f, AudioListener.volume);
        Start();
        Assert.Equal(0f, AudioListener.volume);
        Run("press UILobby OnSetting");
        Assert.True(Shown("ButtonSoundOff"));
        Assert.False(Shown("ButtonSoundOn"));
        Run("press UIPopup_Setting OnSoundEnable");
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(Shown("ButtonSoundOn"));
    }

    [Fact]
    public void RestoreOnTheUnpaidStoreShowsItsNotice()
    {
        Start();
        Run("press UILobby OnSetting");
        // Even with the store not paying, restore shows its complete notice.
        Run("press UIPopup_Setting OnRestore");
        Assert.True(Shown("NotifyRestoreComplete"));
    }

    [Fact]
    public void DebugTapSequenceTurnsTheDebugUIOnOnlyInOrder()
    {
        Start();
        Run("press UILobby OnSetting");
        // Touch3 alone does nothing. Only three Touch presses, then three Touch2 presses, then
        // Touch3 turn the debug UI on.
        Run("press UIPopup_Setting OnDebugTouch3");
        Assert.False(Shown("LobbyDebug"));
        for (int i = 0; i < 3; i++) Run("press UIPopup_Setting OnDebugTouch");
        for (int i = 0; i < 3; i++) Run("press UIPopup_Setting OnDebugTouch2");
        Run("press UIPopup_Setting OnDebugTouch3");
        Assert.True(Shown("LobbyDebug") && Shown("TextCheat"));
        Run("press UILobby OnDebugOff");
        Assert.False(Shown("LobbyDebug"));
    }

    [Fact]
    public void AHighRatingOpensTheStoreAndThePromptNeverComesBack()
    {
        Start();
        Popups.OpenPopup_Rating();
        Run("press UIPopup_Rate OnRate 5");
        Assert.True(Shown("RateStar5") && Shown("ButtonRate"));
        Run("press UIPopup_Rate OnRateComplete");
        Assert.True(Shown("Thanks"));
        Assert.Contains(UnityHost.OpenedUrls, u => u.StartsWith("market://"));
        Run("press UIPopup_Rate ClosePopup");
        Run("wait 0.2");
        Popups.OpenPopup_Rating();
        Assert.False(Shown("UIPopup_Rate"));
    }

    [Fact]
    public void TheRatePromptComesAtMostTwiceWhenDismissed()
    {
        Start();
        // Dismissing two low ratings uses up the prompt. The third open shows nothing, and no
        // address was ever opened.
        for (int i = 0; i < 2; i++)
        {
            Popups.OpenPopup_Rating();
            Run("press UIPopup_Rate OnRate 2");
            Assert.True(Shown("RateStar2") && !Shown("RateStar3"));
            Run("press UIPopup_Rate ClosePopup");
            Run("wait 0.2");
        }
        Popups.OpenPopup_Rating();
        Assert.False(Shown("UIPopup_Rate"));
        Assert.Empty(UnityHost.OpenedUrls);
    }

    [Fact]
    public void TheTransitionCoversUntilTheCallerIsReadyThenFinishes()
    {
        Start();
        System.Action done = null;
        bool finished = false;
        // ShowTransition hands its callback to the first action. The transition stays up until the
        // test calls that callback, then it hides and runs the second action.
        Popups.ShowTransition(d => done = d, () => finished = true);
        Run("wait 0.5");
        Assert.True(Shown("UIPopup_Transition"));
        Assert.NotNull(done);
        done();
        Run("wait 0.5");
        Assert.False(Shown("UIPopup_Transition"));
        Assert.True(finished);
    }
}
