/*
 * Drives stage scenes to check enemy and boss behaviour: each test loads a stage through
 * StartStage, advances time with UnityHost.RunSeconds or Frame, and then reads the results back
 * from scene objects. The static properties query the scene again on every access, so they always
 * see the stage that is currently loaded. Bullets counts live objects tagged as missiles. BossHP
 * counts how many of the three BossHPFill objects are active, so it ranges from 0 to 3.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>Enemies patrol, aim and fire, and die; the boss flies its paths and takes three hits.</summary>
public class EnemyTests : Play
{
    static Player Player => Object.FindObjectOfType<Player>();
    static Enemy Enemy1 => Scene.Find("Enemy1").GetComponent<Enemy>();
    static int Bullets => GameObject.FindGameObjectsWithTag(Tags.Missile).Length;
    static int BossHP => Enumerable.Range(0, 3).Count(i => Scene.Find("BossHPFill" + i).activeSelf);

    /// <summary>
    /// The stage number is saved before PlayStage so that PlayStage loads that stage. The trailing
    /// Frame lets the stage's start-up code run before the test inspects it.
    /// </summary>
    void StartStage(int stage = 1)
    {
        Start();
        UserDataManager.Instance.SaveStage(stage);
        StageManager.Instance.PlayStage();
        UnityHost.Frame();
    }

    [Fact]
    public void AnEnemyPatrolsStopsAtItsEndAndFiresAtThePlayerInItsFan()
    {
        StartStage();
        var range = Enemy1.GetComponentInChildren<EnemyAttackRange>(true).gameObject;
        UnityHost.RunSeconds(0.5f);
        Assert.True(Enemy1.Model.transform.localPosition.x > 0.3f);
        Assert.False(range.activeSelf);
        Assert.Equal(0, Bullets);

        // Putting the player up and to the left of Enemy1 places it inside the attack fan. Within
        // 0.8 seconds the fan should show, and three missiles should be fired.
        Player.transform.position = Enemy1.transform.position + new Vector3(-3f, 5f, 0f);
        UnityHost.RunSeconds(0.8f);
        // While the player is inside, the fan is coloured green, the aim weight is full, and the
        // enemy has stopped patrolling.
        Assert.True(range.activeSelf);
        Assert.Equal(Color.green, range.GetComponent<MeshRenderer>().material.GetColor("_FactColor"));
        Assert.Equal(1f, Enemy1.aim.solver.IKPositionWeight);
        Assert.Equal(3, Bullets);
        Assert.False(Enemy1.GetComponent<EnemyAttackInfo>().IsMove);
    }

    [Fact]
    public void ANarrowFanSpreadsItsRimEvenlyFromSideToSide()
    {
        StartStage();
        var range = new GameObject("range", typeof(MeshFilter), typeof(MeshRenderer)).AddComponent<EnemyAttackRange>();
        // Scene.Set writes the private degreeResolution so each rim step spans one degree. With 90
        // degrees that gives 91 rim points, and the asserted 92 adds one vertex ahead of them, so
        // the middle rim point sits at index 46 rather than 45.
        Scene.Set(range, "degreeResolution", 1f);
        range.SetOwner(Enemy1);
        range.SetProperty(0f, 90f, 6f);
        UnityHost.Frame();
        var rim = range.GetComponent<MeshFilter>().mesh.vertices;
        Assert.Equal(92, rim.Length);
        // The middle of the 91 rim points points straight up, between the two tilted sides.
        Assert.Equal(0f, Vector3.Distance(range.transform.position + Vector3.up * 6f, rim[46]), 3);
    }

    [Fact]
    public void ThePlayerOutsideTheFanIsNotShotAndThePatrolTurnsBack()
    {
        StartStage();
        // The player stays where the stage put it for 2.5 seconds. No missile fires, and the
        // model's local x falls back below 0.8 while the enemy is still moving, so the patrol has
        // reversed.
        UnityHost.RunSeconds(2.5f);
        Assert.Equal(0, Bullets);
        Assert.True(Enemy1.Model.transform.localPosition.x < 0.8f);
        Assert.True(Enemy1.GetComponent<EnemyAttackInfo>().IsMove);
    }

    [Fact]
    public void TheThrownWebKillsAnEnemyOnceButNotAfterItHasCaught()
    {
        StartStage();
        // These three touch commands make a 100 pixel drag to the right, which throws the web. The
        // 0.4 second wait lets the throw travel before the hit is reported.
        Run("touch down 100 100");
        Run("touch move 200 100");
        Run("touch up 200 100");
        UnityHost.RunSeconds(0.4f);
        Run("trigger WebAttack Enemy1");
        Assert.True(Enemy1.IsDie);
        Assert.True(Enemy1.GetComponentInChildren<CharacterFace>().transform.Find("Face_die").gameObject.activeSelf);
        Assert.Equal(LayerMask.NameToLayer(Layers.Dynamic), Enemy1.Model.layer);
        Assert.False(Enemy1.GetComponentInChildren<Rigidbody>().isKinematic);
        Assert.Equal(1, StageManager.Instance.GetCurrentStage().GetEnemyCount());
        // Die returns false for an enemy that is already dead, so a repeated hit is not counted a
        // second time.
        Assert.False(Enemy1.Die(Vector3.zero, Vector3.right));

        UnityHost.RunSeconds(1f);
        // A second after the web has caught Enemy1, a WebAttack trigger on Enemy2 must leave
        // Enemy2 alive.
        Run("trigger WebAttack Enemy2");
        Assert.False(Scene.Find("Enemy2").GetComponent<Enemy>().IsDie);
    }

    [Fact]
    public void TheBossFollowsItsPathsTakesThreeHitsAndDies()
    {
        StartStage(5);
        var boss = Scene.Find("EnemyBoss").GetComponent<Boss>();
        Assert.True(Scene.Find("BossIntro").activeSelf);
        Assert.False(Scene.Find("BossHP").activeSelf);
        // Run returns the log of the wait, and that log must hold no exception while the boss
        // intro plays out.
        Assert.DoesNotContain("Exception", Run("wait 1.6"));
        Assert.False(Scene.Find("BossIntro").activeSelf);
        Assert.Equal(3, BossHP);
        Assert.Equal("Run", boss.GetComponent<Animator>().playedState);
        Assert.True(boss.Model.GetComponent<EnemyRotation>().enabled);
        var start = boss.transform.position;
        UnityHost.RunSeconds(1f);
        Assert.NotEqual(start, boss.transform.position);
        UnityHost.RunSeconds(2f);
        Assert.Equal("Stand", boss.GetComponent<Animator>().playedState);

        // Each accepted Die turns off one HP fill. An immediate second call returns false, so a
        // hit is refused until time has passed after the previous one.
        Assert.True(boss.Die(boss.transform.position, Vector3.right));
        Assert.Equal(2, BossHP);
        Assert.False(boss.Die(boss.transform.position, Vector3.right));
        UnityHost.RunSeconds(1f);
        // Knocked onto the second path, which arcs up where the first dipped, spinning the other way.
        Assert.True(boss.transform.position.y > 5f);
        Assert.True(boss.Model.transform.eulerAngles.z > 180f);

        Assert.True(boss.Die(boss.transform.position, Vector3.right));
        UnityHost.RunSeconds(1f);
        // The third hit, one second after the second, takes BossHP from 1 to 0 and kills the boss.
        Assert.True(boss.Die(boss.transform.position, Vector3.right));
        Assert.Equal(0, BossHP);
        Assert.True(boss.IsDie);

        // Won, the next stage has no boss: its play screen shows no boss HP panel.
        WinTheStageInPlay();
        // The 1.5 second wait lets the result screen come up before OnNext is pressed.
        UnityHost.RunSeconds(1.5f);
        Assert.DoesNotContain("error", Run("press UIGameResult OnNext"));
        Assert.False(Scene.Find("BossHP").activeSelf);
    }

    [Fact]
    public void APathsLastStretchCurvesFromThePreviousPointsHandle()
    {
        StartStage(5);
        var boss = Scene.Find("EnemyBoss");
        var path = Scene.Find("BossPath1").GetComponent<BezierPath>();
        var points = path.GetComponentsInChildren<BezierPoint>();
        boss.transform.position = points[1].transform.position;
        int pointNo = 1;
        float magnitude = 0.5f;
        // The call starts at point 1 with magnitude 0.5. It advances pointNo to 2, and its result
        // must equal the static curve from point 1 toward point 2, built from point 2's Second
        // handle, point 1's First handle and point 2's First handle at 0.5.
        var pos = path.GetBezierPosition(boss, ref pointNo, ref magnitude);
        Assert.Equal(2, pointNo);
        Assert.Equal(BezierPath.GetBezierPosition(points[1].transform.position, points[2].Second, points[1].First, points[2].First, 0.5f), pos);
    }
}
