/*
 * Exercises the gimmicks of stage 2 by firing named trigger pairs through Run, then checks
 * animations, active flags and the forces recorded on rigidbodies. Pushed reads
 * Rigidbody.addedForce from the object found by name. This lets a test assert the direction and
 * size of a push without simulating physics.
 */
using Host;
using UnityEngine;
using Xunit;

/// <summary>The stage gimmicks, on stage 2, set off by the triggers Unity's physics would report.</summary>
public class GimmickTests : Play
{
    static GameObject Find(string name) => Scene.Find(name);
    static Vector3 Pushed(string name) => Find(name).GetComponent<Rigidbody>().addedForce;

    /// <summary>
    /// Stage 2 is saved before PlayStage so that the gimmick stage is the one loaded. The frame
    /// lets its objects start.
    /// </summary>
    void StartOnGimmickStage()
    {
        Start();
        UserDataManager.Instance.SaveStage(2);
        StageManager.Instance.PlayStage();
        UnityHost.Frame();
    }

    [Fact]
    public void ASwitchPressedTwiceFiresItsTargetsOnce()
    {
        StartOnGimmickStage();
        Run("trigger Player StageSwitch");
        Assert.True(Find("SwitchDoor").GetComponent<Animation>().IsPlaying("Switch_Button2"));
        Assert.False(Find("SwitchBlockModel").activeSelf);
        // By the second press, 1.2 seconds in, SwitchDoor has stopped and is not started again,
        // and SwitchDoorLate is playing. SwitchArrow plays only after 4.5 more seconds, so each
        // target fires on its own delay rather than once per press.
        UnityHost.RunSeconds(1.2f);
        Run("trigger Player StageSwitch");
        Assert.False(Find("SwitchDoor").GetComponent<Animation>().isPlaying);
        Assert.True(Find("SwitchDoorLate").GetComponent<Animation>().IsPlaying("Switch_Button2"));
        Assert.NotEqual("Switch_Button2", Find("SwitchArrow").GetComponent<Animation>().lastPlayed);
        UnityHost.RunSeconds(4.5f);
        Assert.Equal("Switch_Button2", Find("SwitchArrow").GetComponent<Animation>().lastPlayed);
    }

    [Fact]
    public void ABombGoesOffOnceKillsAndPushesThenEnds()
    {
        StartOnGimmickStage();
        Run("trigger Player StageBomb");
        Assert.False(Find("BombModel").activeSelf);
        Assert.True(Find("BombEffect").activeSelf);
        Run("trigger BombBlast Enemy1");
        Assert.True(Find("Enemy1").GetComponent<Enemy>().IsDie);
        Run("trigger BombBlast StageObstacle");
        Assert.False(Find("StageObstacleNormal").activeSelf);
        Assert.True(Find("StageObstacleBroken").activeSelf);
        // The piece of the broken obstacle is pushed straight up with y = 3. A wall piece hit by
        // the blast is pushed left and up.
        Assert.Equal(3f, Pushed("StageObstaclePiece").y);
        Run("trigger BombBlast StageWallPieceL");
        Assert.True(Pushed("StageWallPieceL").x < 0 && Pushed("StageWallPieceL").y > 0);
        // After 0.6 seconds the blast object is switched off.
        UnityHost.RunSeconds(0.6f);
        Assert.False(Find("BombBlast").activeSelf);
    }

    [Fact]
    public void TheBlastReachingThePlayerFailsTheStage()
    {
        StartOnGimmickStage();
        Run("trigger Player StageBomb");
        Run("trigger BombBlast Player");
        Assert.True(Scene.Find("UIGameResult").activeInHierarchy);
        Assert.Equal("princess_die", Scene.Find("PrincessFace").GetComponent<MeshRenderer>().sharedMaterial.mainTexture.name);
        // A failed stage leaves the saved stage at 2.
        Assert.Equal(2, UserDataManager.Instance.PlayStage);
    }

    [Fact]
    public void ThePlayerBreaksAWallWhosePiecesFlyAway()
    {
        StartOnGimmickStage();
        Run("trigger Player StageWall");
        Assert.False(Find("StageWallNormal").activeSelf);
        // Wall pieces broken by the player are pushed in +x, the opposite way to the blast push on
        // StageWallPieceL in the bomb test.
        Assert.True(Pushed("StageWallPieceL").x > 0 && Pushed("StageWallPieceR").x > 0);
        // Even StageUnbreakable loses its normal model when the player triggers it.
        Run("trigger Player StageUnbreakable");
        Assert.False(Find("StageUnbreakableNormal").activeSelf);
    }

    [Fact]
    public void CuttingEveryPieceFreesTheObject()
    {
        StartOnGimmickStage();
        // Each cut removes only the hinge of the piece it hits, so the object is free only once
        // every piece has lost its hinge.
        Run("trigger StageBlade StageCut1");
        Assert.Null(Find("StageCut1").GetComponent<HingeJoint>());
        Assert.NotNull(Find("StageCut2").GetComponent<HingeJoint>());
        Run("trigger StageBlade StageCut2");
        Assert.Null(Find("StageCut2").GetComponent<HingeJoint>());
    }

    [Fact]
    public void AttackCheckPushesOncePerColliderAndTheTargetSlides()
    {
        StartOnGimmickStage();
        // StageCatch already carries a z push of 3 from stage start, before any trigger fires.
        Assert.Equal(3f, Pushed("StageCatch").z);
        Run("trigger StageLoad02Hit StageAttackCheck");
        Run("trigger StageLoad02Hit StageAttackCheck");
        // The trigger was fired twice, yet the push is a single (4, 1, 0), so each collider is
        // pushed only once.
        Assert.Equal(new Vector3(4f, 1f, 0f), Pushed("AttackCheckBody"));
        Assert.True(Find("StageLoad02").GetComponent<Load02>().isChecked);
    }
}
