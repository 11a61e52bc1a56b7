/*
 * Drives the play screen's result panel and checks what it shows and saves: the gold gauge and
 * reward labels after a win, the ad-gated doubled reward, the act-complete panel with its reward
 * character, retry and skip after a failure, exiting to the lobby, and the boss intro and HP
 * messages. Each test begins with Start(), then either calls ShowResult with a hand-built
 * GameResultInfo or presses buttons through Run commands of the form "press <object> <method>".
 * Animated UI is advanced with UnityHost.RunSeconds or a "wait" command before its labels are
 * read.
 */
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The play screen and the stage result.</summary>
public class ResultTests : Play
{
    /// <summary>
    /// Uses activeInHierarchy, so an object counts as shown only when it and all its parents are
    /// active.
    /// </summary>
    static bool On(string name) => Scene.Find(name).activeInHierarchy;
    static string Text(string name) => Scene.Find(name).GetComponent<Text>().text;
    static UIPlay PlayUI => UIManager.Instance.GetPlayUI;

    /// <summary>
    /// Builds a cleared result with the given reward gold, then runs 1.5 seconds so the gauge has
    /// finished filling before any label is read.
    /// </summary>
    static void ShowWon(int gold)
    {
        PlayUI.ShowResult(new GameResultInfo { clear = true, rewardGold = gold });
        UnityHost.RunSeconds(1.5f);
    }

    [Fact]
    public void AWonResultFillsTheGaugeToTheRewardGoldAndSavesItPlain()
    {
        Start();
        ShowWon(150);
        Assert.True(On("ResultClear") && On("StageComplete") && !On("ResultFail") && !On("ActComplete"));
        // The reward label is twice the gauge amount: a gauge of 150 shows "+300".
        Assert.Equal("150", Text("GaugeAmount"));
        Assert.Equal("+300", Text("RewardAmount"));

        // Taking the plain reward with argument 1 banks 150, closes the panel and keeps the
        // current stage at 1; the second Start() shows the gold was saved.
        Run("press UIGameResult OnGetGoldReward 1");
        Assert.Equal(150, UserDataManager.Instance.Gold);
        Assert.False(On("UIGameResult"));
        Assert.Equal(1, StageManager.Instance.GetCurrentStageNo());
        Start();
        Assert.Equal(150, UserDataManager.Instance.Gold);
    }

    [Fact]
    public void EachWonStageInASessionFillsItsOwnGaugeAndTheLobbyCountsTheClears()
    {
        Start();
        Run("press UILobby OnStartPlay");
        WinTheStageInPlay();
        UnityHost.RunSeconds(1.5f);
        Run("press UIGameResult OnGetGoldReward 1");
        Assert.Equal(2, StageManager.Instance.GetCurrentStageNo());

        WinTheStageInPlay();
        // Right after the second win both labels are still empty; they fill only after 1.5 seconds
        // pass, and that wait must log no exception.
        Assert.Equal("", Text("GaugeAmount"));
        Assert.Equal("", Text("RewardAmount"));
        string shown = Run("wait 1.5");
        Assert.DoesNotContain("Exception", shown);
        Assert.Equal("100", Text("GaugeAmount"));
        // The second stage again shows double: a gauge of 100 gives "+200", and the banked total
        // after both stages is 200.
        Assert.Equal("+200", Text("RewardAmount"));
        Run("press UIGameResult OnGetGoldReward 1");
        Assert.Equal(200, UserDataManager.Instance.Gold);

        Run("press UIPlay OnExitPlay");
        // After two cleared stages the lobby progress label reads "2/3".
        Assert.Equal("2/3", Text("ProgressText"));
    }

    [Fact]
    public void TheRewardIsDoubledForAWatchedAdOnly()
    {
        Start();
        ShowWon(150);
        // With no ad ready the doubled reward pays nothing, shows the ad-failure notice and leaves
        // the next button usable.
        MaxSdk.AdsReady = false;
        Run("press UIGameResultRewardMultiplier OnGetReward");
        Run("wait 0.2");
        Assert.Equal(0, UserDataManager.Instance.Gold);
        Assert.True(Scene.Find("NotifyAdsFail").activeSelf);
        Assert.True(Scene.Find("ButtonNext").GetComponent<Button>().interactable);

        // Once an ad is ready the same press pays 300, twice the 150 shown on the gauge.
        MaxSdk.AdsReady = true;
        Run("press UIGameResultRewardMultiplier OnGetReward");
        Run("wait 0.2");
        Assert.Equal(300, UserDataManager.Instance.Gold);
    }

    [Fact]
    public void AnActsLastStageShowsTheActCompletePanelAndGivesTheRewardCharacter()
    {
        Start();
        // An act clear with a character reward shows ActComplete instead of StageComplete, grants
        // character 5 and opens the got-character popup.
        PlayUI.ShowResult(new GameResultInfo { clear = true, actClear = true, rewardComplete = true, rewardItemType = ItemType.character, rewardItemNo = 5 });
        UnityHost.RunSeconds(1.5f);
        Assert.True(On("ActComplete") && !On("StageComplete"));
        Assert.True(UserDataManager.Instance.IsCharacter(5));
        Assert.True(On("UIPopup_GetCharacter"));
    }

    [Fact]
    public void AFailedResultIsRetriedOnTheSameStageOrSkippedAfterAnAd()
    {
        Start();
        Run("press UILobby OnStartPlay");
        int stage = UserDataManager.Instance.PlayStage;
        // A default GameResultInfo has clear false, so the fail view shows, and OnNext then leaves
        // the panel open.
        PlayUI.ShowResult(new GameResultInfo());
        Assert.True(On("ResultFail") && !On("ResultClear"));
        Run("press UIGameResult OnNext");
        Assert.True(On("UIGameResult"));

        Run("press UIGameResult OnRestartStage");
        Assert.False(On("UIGameResult"));
        Assert.Equal(stage, StageManager.Instance.GetCurrentStageNo());

        PlayUI.ShowResult(new GameResultInfo());
        // Skipping waits 0.2 seconds for the ad, after which both the saved play stage and the
        // current stage move one ahead.
        Run("press UIGameResult OnSkipStage");
        Run("wait 0.2");
        Assert.Equal(stage + 1, UserDataManager.Instance.PlayStage);
        Assert.Equal(stage + 1, StageManager.Instance.GetCurrentStageNo());
    }

    [Fact]
    public void ExitingPlayGoesBackToTheLobbyWithNoStageInPlay()
    {
        Start();
        Run("press UILobby OnStartPlay");
        Assert.NotNull(StageManager.Instance.GetCurrentStage());
        Run("press UIPlay OnExitPlay");
        Assert.True(On("UILobby"));
        Assert.Null(StageManager.Instance.GetCurrentStage());
    }

    [Fact]
    public void TheBossIntroAndHPComeThroughMessages()
    {
        Start();
        Assert.False(On("BossIntro") || On("BossHP") || On("Tutorial") || On("UIGameResult") || On("PlayDebug"));
        bool done = false;
        // The intro callback runs between 1.4 and 1.6 seconds after the message, and the camera
        // then has an orthographic size of 8.
        UIMessageProcess.Instance.ProcessMessage(new UIMessage { messageID = UIMessageDefine.PLAY_BOSS_INTRO, messageProcess = () => done = true });
        Assert.True(On("BossIntro"));
        UnityHost.RunSeconds(1.4f);
        Assert.False(done);
        UnityHost.RunSeconds(0.2f);
        Assert.True(done);
        Assert.Equal(8f, Camera.main.orthographicSize);

        UIMessageProcess.Instance.ProcessMessage(new UIMessage { messageID = UIMessageDefine.CLEAR_BOSS_INTRO });
        Assert.False(On("BossIntro"));

        done = false;
        // With data 2 the callback runs at once; fill 1 is shown, fill 2 hidden and empty marker 2
        // shown.
        UIMessageProcess.Instance.ProcessMessage(new UIMessage { messageID = UIMessageDefine.SHOW_BOSS_HPUI, data = 2, messageProcess = () => done = true });
        Assert.True(done && On("BossHPFill1") && !On("BossHPFill2") && On("BossHPEmpty2"));
    }
}
