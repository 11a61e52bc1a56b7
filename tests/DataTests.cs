/*
 * Tests check saved progress in UserDataManager and the game tables loaded by TableManager. Each
 * test calls Start first, and a later Start call stands for a restart, after which the test checks
 * what storage gave back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Saved progress, the game tables and art by number.</summary>
public class DataTests : Play
{
    static UserDataManager User => UserDataManager.Instance;

    [Fact]
    public void FirstLaunchStartsFromDefaultsAndSavedProgressSurvivesARestart()
    {
        Start();
        // Defaults on a first launch are stage 1, no gold, and character 0 and web 0 owned.
        Assert.Equal(1, User.PlayStage);
        Assert.Equal(0, User.Gold);
        Assert.True(User.IsCharacter(0) && User.IsWeb(0));
        Assert.False(User.IsCharacter(3));

        User.AddGold(500);
        User.AddCharacter(3);
        User.SelectCharacter(3);
        // SaveStage is the last call before the restart, and the gold and character changes made
        // before it must come back too. In the settings test, AddGold followed only by SaveEtcInfo
        // does not keep the gold.
        User.SaveStage(4);
        Start();
        Assert.Equal(500, User.Gold);
        Assert.True(User.IsCharacter(3));
        Assert.Equal(3, User.GetSelectCharacterNo);
        Assert.Equal(4, User.PlayStage);
    }

    [Fact]
    public void GoldIsCappedAndASpendBeyondTheBalanceLeavesZero()
    {
        Start();
        User.AddGold(200000000);
        Assert.Equal(99999999, User.Gold);
        // A negative spend changes nothing.
        User.UseGold(-5);
        Assert.Equal(99999999, User.Gold);
        // Spending more than the balance leaves 0, not a negative amount.
        User.UseGold(100000000);
        Assert.Equal(0, User.Gold);
    }

    [Fact]
    public void UnlocksAreSetsAndCountersAreCapped()
    {
        Start();
        User.AddUnlockCharacter(5);
        // Adding twice and removing once leaves it locked, so adds do not count up.
        User.AddUnlockCharacter(5);
        User.RemoveUnlockCharacter(5);
        Assert.False(User.IsUnlockCharacter(5));
        User.AddStageStuff(2);
        User.AddStageStuff(2);
        Assert.Single(User.GetStageStuffList());
        // With 150 increments each, the step stops at 99 and the index at 9; 10001 loop increments
        // stop at 10000.
        for (int i = 0; i < 150; i++) User.IncStageRewardIndex();
        for (int i = 0; i < 150; i++) User.IncStageRewardStep();
        for (int i = 0; i < 10001; i++) User.IncStageLoop();
        Assert.Equal(99, User.GetStageRewardStep);
        Assert.Equal(9, User.GetStageRewardIndex);
        Assert.Equal(10000, User.StageLoop);
    }

    [Fact]
    public void NoticeShowsOnceTheStageReachesItsKey()
    {
        Start();
        User.AddNotifyKey(5);
        // The key is 5 while the stage is still the default 1, so no notice shows yet.
        Assert.False(User.IsCharacterRopeNotify());
        User.SaveStage(5);
        Assert.True(User.IsCharacterRopeNotify());
        User.RemoveNotifyKey(5);
        Assert.False(User.IsCharacterRopeNotify());
    }

    [Fact]
    public void RemoveAdsStaysBoughtAndSettingsSaveWithoutProgress()
    {
        Start();
        User.SetRemoveAdsState();
        User.SetSoundState(0);
        User.AddGold(10);
        User.SaveEtcInfo();
        Start();
        Assert.Equal(1, User.GetRemoveAdsState());
        Assert.Equal(0, User.GetSoundState());
        Assert.Equal(0, User.Gold);
    }

    [Fact]
    public void ResetsClearStageProgressOrEverything()
    {
        Start();
        User.AddGold(70);
        User.IncStageRewardIndex();
        User.SaveStage(9);
        // Stage progress goes back to defaults while gold stays at 70; only ResetAllData clears
        // gold, and it stays 0 after the restart.
        User.ResetStageData();
        Assert.Equal(1, User.PlayStage);
        Assert.Equal(0, User.GetStageRewardIndex);
        Assert.Equal(70, User.Gold);
        UserDataManager.ResetAllData();
        Assert.Equal(0, User.Gold);
        Start();
        Assert.Equal(0, User.Gold);
    }

    [Fact]
    public void TablesLoadAndAnswerForKnownAndUnknownNumbers()
    {
        Start();
        bool finished = false;
        TableManager.Instance.LoadGameTable(() => finished = true);
        var tables = TableManager.Instance;
        // No frames ran, so the load callback had already fired when LoadGameTable returned.
        Assert.True(finished);
        Assert.Equal(300, tables.GetCharacterInfo(4).price);
        // Unknown numbers such as 99, -1 and 10 give null rather than throwing.
        Assert.Null(tables.GetCharacterInfo(99));
        Assert.Null(tables.GetRopeInfo(-1));
        Assert.Null(tables.GetStageRewardInfo(10));
        Assert.All(tables.GetCharacterList(), c => Assert.NotNull(tables.GetRopeInfo(c.ropeNo)));
        // Each stage reward looks up a character or a rope by its itemType, and that entry must be
        // marked 1 as a stage reward.
        Assert.All(tables.stageRewardList, r => Assert.Equal(1, r.itemType == ItemType.character
            ? tables.GetCharacterInfo(r.itemNo).isStageReward : tables.GetRopeInfo(r.itemNo).isStageReward));
        Assert.Equal(new[] { 6, 10, 14 }, tables.GetStageRewardList(5, 3));
        Assert.Equal(1, tables.GetStuffStartActNo());
        Assert.Equal(new[] { 4, 5, 6 }, tables.GetStuffInvenInfo(1).items);
    }
}
