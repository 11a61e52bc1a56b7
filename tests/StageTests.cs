/*
 * Plays stages from loading to result and checks the saved progress and StageManager's
 * stage-numbering helpers. Stages start from the lobby button, the stage list, or direct PlayStage
 * and SkipStage calls, and results come from killing every enemy, a player-death trigger or
 * ClearStage. The static helpers look up the current stage and scene objects each time they are
 * read, so they reflect whichever stage is loaded at that moment. Saved values on UserDataManager
 * are read again after Start() to check that they persist.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>A stage is played from start to result; stage numbering.</summary>
public class StageTests : Play
{
    static StageManager Stages => StageManager.Instance;
    static UserDataManager User => UserDataManager.Instance;
    /// <summary>
    /// Reads the current stage's Enemy children on each access, so a stage must be loaded first.
    /// </summary>
    static Enemy[] Enemies => Stages.GetCurrentStage().GetComponentsInChildren<Enemy>();
    static bool ResultShown => Scene.Find("UIGameResult").activeInHierarchy;
    static bool Hearts => Scene.Find("EffectHeart").activeSelf;
    static string Face => Scene.Find("PrincessFace").GetComponent<MeshRenderer>().sharedMaterial.mainTexture.name;

    [Fact]
    public void KillingTheEnemiesClearsTheStageShowsTheResultAndSavesTheNextStage()
    {
        Start();
        Run("press UILobby OnStartPlay");
        // Stage 1 loads as Stage_1_1, with the player at its start position and two enemies.
        Assert.Equal("Stage_1_1(Clone)", Stages.GetCurrentStage().name);
        Assert.Equal(Stages.GetCurrentStage().startPos.transform.position, Object.FindObjectOfType<Player>().transform.position);
        Assert.Equal(2, Stages.GetCurrentStage().GetEnemyCount());

        foreach (var enemy in Enemies)
            enemy.Die(enemy.transform.position, Vector3.right);
        // One frame after both enemies die, the result and the hearts show, and PlayStage becomes
        // 2, which survives a restart.
        UnityHost.Frame();
        Assert.True(ResultShown);
        Assert.True(Hearts);
        Assert.Equal(2, User.PlayStage);
        Start();
        Assert.Equal(2, User.PlayStage);
    }

    [Fact]
    public void TheCollectedItemGoesToThePrincessAndIsKeptOnAClear()
    {
        Start();
        Stages.PlayStage();
        Run("trigger Player StageItem");
        // Touching the item moves it under the princess's hand, but it is saved as collected only
        // once the enemies are dead.
        Assert.Equal("PrincessHand", Scene.Find("StageItem").transform.parent.name);
        Assert.False(User.IsStageStuff(1));
        foreach (var enemy in Enemies)
            enemy.Die(enemy.transform.position, Vector3.right);
        Assert.True(User.IsStageStuff(1));
    }

    [Fact]
    public void ThePlayersDeathFailsTheStageOnceAndKeepsIt()
    {
        Start();
        Stages.PlayStage();
        Run("trigger PlayerDie Enemy1");
        // After the death trigger, a later ClearStage(true, false) call does not turn the result
        // into a clear: the face shows princess_die and the saved stage stays 1.
        Stages.GetCurrentStage().ClearStage(true, false);
        UnityHost.Frame();
        Assert.True(ResultShown);
        Assert.Equal("princess_die", Face);
        Assert.Equal(1, User.PlayStage);
    }

    [Fact]
    public void RetryReplaysTheStagePickedFromTheList()
    {
        Start();
        Run("press UILobby OnShowStageList");
        // The fourth list entry loads stage 4, named Stage_2_1; retrying replays it while the
        // saved PlayStage stays 1.
        Run("click StageButton(Clone) 4");
        Run("trigger PlayerDie Enemy1");
        Assert.True(ResultShown);
        Run("press UIGameResult OnRestartStage");
        Assert.Equal(4, Stages.GetCurrentStageNo());
        Assert.Equal("Stage_2_1(Clone)", Stages.GetCurrentStage().name);
        Assert.Equal(1, User.PlayStage);
    }

    [Fact]
    public void TheCameraZoomsInOnThePlayerBeforeItPullsBack()
    {
        Start();
        Run("press UILobby OnStartPlay");
        // The zoom point is the player position plus (0, 1, -6), and within 60 frames the camera
        // must come within 0.01 of it.
        var zoomedIn = Object.FindObjectOfType<Player>().transform.position - new Vector3(0f, -1f, 6f);
        bool reached = false;
        for (int i = 0; i < 60; i++, UnityHost.Frame())
            reached |= Vector3.Distance(Camera.main.transform.position, zoomedIn) < 0.01f;
        Assert.True(reached);
    }

    [Fact]
    public void SkipMovesOnWithoutPlaying()
    {
        Start();
        Stages.PlayStage();
        // Skipping moves PlayStage to 2, loads Stage_1_2 and leaves exactly one Stage object in
        // the scene.
        Stages.SkipStage();
        UnityHost.Frame();
        Assert.Equal(2, User.PlayStage);
        Assert.Equal("Stage_1_2(Clone)", Stages.GetCurrentStage().name);
        Assert.Single(Object.FindObjectsOfType<Stage>());
    }

    [Fact]
    public void StagesAreNumberedFromOneAcrossTheActs()
    {
        Start();
        // Numbering counts from 1: act 1 holds stages 1 to 3, so act 2, index 0 is stage 4; act 0
        // also gives 1.
        Assert.Equal(1, Stages.GetTotalStageNo(1, 0));
        Assert.Equal(3, Stages.GetTotalStageNo(1, 2));
        Assert.Equal(4, Stages.GetTotalStageNo(2, 0));
        Assert.Equal(1, Stages.GetTotalStageNo(0, 0));
        // Stages 4 and 5 belong to act 2, stage 6 maps to 0, stages 3 and 5 each end an act, and
        // act 3 has no stage list.
        Assert.Equal(new[] { 1, 1, 1, 2, 2, 0 }, new[] { 1, 2, 3, 4, 5, 6 }.Select(Stages.GetActNoByStageNo));
        Assert.Equal(new[] { false, true, true }, new[] { 1, 3, 5 }.Select(Stages.IsActLastStage));
        Assert.Null(Stages.GetActStageList(3));
    }

    [Fact]
    public void TheLastStageLoopsToTheFirstOnTheNextLevelWhichPicksTheNextVariant()
    {
        Start();
        // Clearing stage 5 wraps PlayStage to 1 and sets StageLoop to 1; loading with the second
        // argument true then picks the Lv1 variant, and a third true loads Stage_Ads_1.
        User.SaveStage(5);
        Stages.PlayStage();
        Stages.GetCurrentStage().ClearStage(true, false);
        Assert.Equal(1, User.PlayStage);
        Assert.Equal(1, User.StageLoop);
        Stages.LoadStage(2, true);
        Assert.Equal("Stage_1_2_Lv1(Clone)", Stages.GetCurrentStage().name);
        Stages.LoadStage(1, true, true);
        Assert.Equal("Stage_Ads_1(Clone)", Stages.GetCurrentStage().name);
    }
}
