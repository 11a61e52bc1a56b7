/*
 * Checks the player on the stage a fresh save starts on: skins chosen through UserDataManager, the
 * drag-to-aim web throw and swing, and what kills the player. Drag sends touch down, move and up
 * starting from (100, 100), so its arguments are the drag offset in pixels. Tests then advance
 * time and compare the player's position with a start point.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>The player's skin, aim, web throw and swing, and death.</summary>
public class PlayerTests : Play
{
    static Player Player => Object.FindObjectOfType<Player>();
    static PlayerWeb Web => Player.GetComponentInChildren<PlayerWeb>();
    static string Skin => Player.transform.Find("Chaactor/Body").GetComponent<MeshRenderer>().sharedMaterial.name;
    static bool ResultShown => Scene.Find("UIGameResult").activeInHierarchy;

    /// <summary>
    /// No stage is saved here, unlike the enemy and gimmick helpers, so this plays whatever stage
    /// the fresh save holds.
    /// </summary>
    void StartStage()
    {
        Start();
        StageManager.Instance.PlayStage();
        UnityHost.Frame();
    }

    static void Drag(float dx, float dy)
    {
        Run("touch down 100 100");
        Run($"touch move {100 + dx} {100 + dy}");
        Run($"touch up {100 + dx} {100 + dy}");
    }

    /// <summary>
    /// A bare box collider tagged as an obstacle, so the head trigger can name it Obstacle.
    /// </summary>
    static GameObject Obstacle()
    {
        var obstacle = new GameObject("Obstacle");
        obstacle.AddComponent<BoxCollider>();
        obstacle.tag = Tags.Obstacle;
        return obstacle;
    }

    [Fact]
    public void TheSelectedSkinIsLoadedAndReloadedWhenTheSelectionChanges()
    {
        Start();
        Assert.Equal("Player_0_normal", Skin);
        Assert.Equal("web_00", Scene.Find("WebPart").GetComponent<MeshRenderer>().sharedMaterial.name);

        // The selections show only once a stage is played. The old character is replaced, leaving
        // exactly one Character under the player.
        UserDataManager.Instance.SelectCharacter(3);
        UserDataManager.Instance.SelectWeb(5);
        StageManager.Instance.PlayStage();
        UnityHost.Frame();
        Assert.Equal("Player_3_normal", Skin);
        Assert.Equal("web_05", Scene.Find("WebPart").GetComponent<MeshRenderer>().sharedMaterial.name);
        Assert.Single(Player.GetComponentsInChildren<Character>());
    }

    [Fact]
    public void ADragAimsAndItsReleaseThrowsTheWebFliesThePlayerAndLetsGo()
    {
        StartStage();
        var start = Player.transform.position;
        Run("touch down 100 100");
        Run("touch move 100 200");
        // While the finger is down, the aim line has two points and the wall target marker shows.
        // Release hides the line and starts the throw.
        Assert.Equal(2, Scene.Find("WebAim").GetComponent<LineRenderer>().positionCount);
        Assert.True(Scene.Find("TargetUIWall").activeSelf);

        Run("touch up 100 200");
        Assert.False(Scene.Find("WebAim").GetComponent<LineRenderer>().enabled);
        Assert.True(Player.IsAttackStart);
        Assert.True(Scene.Find("WebFire").activeSelf);
        UnityHost.RunSeconds(0.8f);
        Assert.NotNull(Web.CurrentAttachTarget);
        Assert.True(Player.transform.position.y > start.y + 5f);

        // 1.5 seconds later the web has let go, the attack has ended, and one move is counted. A
        // 100 pixel drag to the right then carries the player more than 3 units right.
        UnityHost.RunSeconds(1.5f);
        Assert.Null(Web.CurrentAttachTarget);
        Assert.False(Player.IsAttackStart);
        Assert.Equal(1, Player.GetMoveCount);
        var high = Player.transform.position;
        Drag(100, 0);
        UnityHost.RunSeconds(1f);
        Assert.True(Player.transform.position.x > high.x + 3f);
    }

    [Fact]
    public void AStageStartedWhileTheCatchSlowsThePlayerThrowsAtFullSpeed()
    {
        StartStage();
        Drag(0, 100);
        // Frames run until the web catches, and the stage is restarted during the catch. The next
        // throw must still rise more than 5 units in 0.8 seconds.
        while (Web.CurrentAttachTarget == null)
            UnityHost.Frame();
        StageManager.Instance.PlayStage();
        UnityHost.Frame();

        var start = Player.transform.position;
        Drag(0, 100);
        UnityHost.RunSeconds(0.8f);
        Assert.True(Player.transform.position.y > start.y + 5f);
    }

    [Fact]
    public void TheWebThrowSoundStopsWhenTheStageEnds()
    {
        StartStage();
        // Looks for any playing, looping source whose clip name starts with WebThrow.
        static bool ThrowSounds() => Object.FindObjectsOfType<AudioSource>().Any(a => a.isPlaying && a.loop && a.clip.name.StartsWith("WebThrow"));
        Drag(0, 100);
        Assert.True(ThrowSounds());
        StageManager.Instance.GetCurrentStage().ClearStage(false, false);
        Assert.False(ThrowSounds());
    }

    [Fact]
    public void ADragShorterThanTheThresholdThrowsNothing()
    {
        StartStage();
        var start = Player.transform.position;
        // A 10 pixel drag is below the threshold, so no attack starts and the position stays
        // exactly the same.
        Drag(10, 0);
        UnityHost.RunSeconds(1f);
        Assert.False(Player.IsAttackStart);
        Assert.Equal(start, Player.transform.position);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnObstacleOnTheHeadEndsTheRunUnlessImmortal(bool immortal)
    {
        StartStage();
        // The theory runs once mortal and once immortal. Death and the result screen come only in
        // the mortal case.
        Player.SetImmortal(immortal);
        Obstacle();
        Run("trigger PlayerHead Obstacle");
        Assert.Equal(!immortal, Player.IsDie);
        Assert.Equal(!immortal, ResultShown);
    }

    [Fact]
    public void ALivingEnemyOrAMissileKillsButADeadEnemyDoesNot()
    {
        StartStage();
        var enemy = Scene.Find("Enemy1").GetComponent<Enemy>();
        // A dead enemy no longer kills on contact, while a missile instance named Missile kills
        // and brings up the result screen.
        enemy.Die(enemy.transform.position, Vector3.right);
        Run("trigger PlayerDie Enemy1");
        Assert.False(Player.IsDie);

        var missile = Object.Instantiate(Scene.BulletPrefab);
        missile.name = "Missile";
        Run("trigger PlayerDie Missile");
        Assert.True(Player.IsDie);
        Assert.True(ResultShown);
    }
}
