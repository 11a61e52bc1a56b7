/*
 * Exercises the shared runtime services: SoundManager's pooled effect sources and music,
 * TimeManager's scale callbacks and clocks, EffectManager's effect pool, CameraController's start
 * zoom and follow, and TweenCurveMeshColor's colour fade. Each test runs Start(), drives one
 * service directly, advances simulated time with UnityHost.RunSeconds, and reads scene state such
 * as AudioSource components or transform positions. Sound counts are compared with a count taken
 * before the calls, since other sounds may already be playing after Start().
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Sound and music, time, pooled effects, the camera and tween curves.</summary>
public class ServiceTests : Play
{
    /// <summary>
    /// Counts sources that are playing a clip, skipping clips whose names start with "bgm" so music
    /// is never counted.
    /// </summary>
    static int Playing(SoundManager s) => s.GetComponents<AudioSource>().Count(a => a.isPlaying && a.clip != null && !a.clip.name.StartsWith("bgm"));

    [Fact]
    public void SoundsPlayFromThePoolAndALoopStopsByItsHandle()
    {
        Start();
        var sound = SoundManager.Instance;
        sound.Init();
        int before = Playing(sound);
        // One-shot sounds return -1, while the looping WebThrow returns a handle of 1 or more that
        // StopSND needs later.
        Assert.Equal(-1, sound.Play(SoundType.HitImmortal));
        Assert.Equal(-1, sound.Play(SoundType.DieEnemy));
        int loop = sound.Play(SoundType.WebThrow);
        Assert.True(loop >= 1);
        Assert.Equal(before + 2, Playing(sound));
        int sources = sound.GetComponents<AudioSource>().Length;

        // After the clip length plus 0.1 seconds the one-shots have ended and only the loop
        // remains, so the count falls from before+2 to before+1.
        UnityHost.RunSeconds(Host.Scene.SoundLength + 0.1f);
        Assert.Equal(before + 1, Playing(sound));
        sound.StopSND(loop);
        Assert.Equal(before, Playing(sound));
        sound.Play(SoundType.Move);
        sound.Play(SoundType.WebThrow);
        // Playing more sounds reuses the existing sources: the AudioSource count stays at the
        // value taken earlier.
        Assert.Equal(sources, sound.GetComponents<AudioSource>().Length);
    }

    [Fact]
    public void MusicReplacesTheCurrentAndOnlyDamageMusicEnds()
    {
        Start();
        var sound = SoundManager.Instance;
        // PlayBGMSound returns 60 for STAGE, whose track loops, and 2 for DAMAGE, which replaces
        // it on the same source without looping and has stopped by 2.1 seconds.
        Assert.Equal(60f, sound.PlayBGMSound(BGM_SOUND_TYPE.STAGE));
        var music = sound.GetComponents<AudioSource>().Single(a => a.clip != null && a.clip.name.StartsWith("bgm"));
        Assert.True(music.loop);
        Assert.Equal(2f, sound.PlayBGMSound(BGM_SOUND_TYPE.DAMAGE));
        Assert.False(music.loop);
        UnityHost.RunSeconds(2.1f);
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void TimeScaleRunsTheCallbacksInOrderAndSlowsScaledTime()
    {
        Start();
        var time = TimeManager.Instance;
        string order = "";
        // Callbacks registered here run in the order added, so one second after SetTimeScale the
        // string reads "ab".
        time.AddTimeControlAction(() => order += "a");
        time.AddTimeControlAction(() => order += "b");
        time.SetTimeScale(0.5f);
        float game = time.GetGameTime(), scaled = time.GetScaledGameTime();
        UnityHost.RunSeconds(1f);
        Assert.Equal("ab", order);
        // At scale 0.5, scaled time advances half as far as game time over the same second,
        // checked to two decimal places.
        Assert.Equal(0.5f, (time.GetScaledGameTime() - scaled) / (time.GetGameTime() - game), 2);
        // GetCurrentTime and GetMyTime must agree within one unit.
        Assert.InRange(time.GetCurrentTime() - (long)time.GetMyTime, 0L, 1L);
    }

    [Fact]
    public void TimeSpentInTheBackgroundIsMeasured()
    {
        Start();
        // The "pause 5" command keeps the app in the background for five seconds, and
        // GetPausedTime must report 5.0 to two decimal places.
        Run("pause 5");
        Assert.Equal(5.0, TimeManager.Instance.GetPausedTime(), 2);
    }

    [Fact]
    public void EffectsComeFromAPoolThatGrowsAndHideThemselves()
    {
        Start();
        var effects = EffectManager.Instance;
        effects.InitEffect();
        // Six requests with none returned yield six distinct objects, so the pool creates new
        // copies when it runs out.
        var handed = Enumerable.Range(0, 6).Select(_ => effects.GetEffect(EffectManager.EffectType.Blood)).ToList();
        Assert.Equal(6, handed.Distinct().Count());
        var effect = handed[0];
        effect.SetActive(true);
        // A started effect hides itself within 1.1 seconds, and the next request hands back that
        // same object.
        effect.GetComponent<Effect>().StartPlay();
        UnityHost.RunSeconds(1.1f);
        Assert.False(effect.activeSelf);
        Assert.Same(effect, effects.GetEffect(EffectManager.EffectType.Blood));

        // A pooled copy destroyed meanwhile (a scene change) is dropped; a live one is handed out.
        effects.ReturnEffect(effect);
        Object.DestroyImmediate(effect);
        Assert.NotNull(effects.GetEffect(EffectManager.EffectType.Blood));

        // An effect played and hidden goes back to the pool: playing again makes no new copy.
        Functions.PlayEffect(EffectManager.EffectType.Blood, Vector3.zero);
        UnityHost.RunSeconds(1.1f);
        // Passing true includes inactive objects, so hidden pooled copies are counted too.
        int copies = Object.FindObjectsOfType<Effect>(true).Length;
        Functions.PlayEffect(EffectManager.EffectType.Blood, Vector3.zero);
        Assert.Equal(copies, Object.FindObjectsOfType<Effect>(true).Length);
    }

    [Fact]
    public void CameraZoomsOutThenFollowsItsTargetWithinRange()
    {
        Start();
        var camera = CameraController.Instance;
        var target = new GameObject("target").transform;
        camera.SetTarget(target);
        camera.ReadyPlay(Vector3.zero);
        UnityHost.RunSeconds(1f);
        bool finished = false;
        camera.StartPlay(() => finished = true);
        UnityHost.RunSeconds(2f);
        Assert.True(finished);
        // With the target at the origin the camera ends at (0, 2, -10), 2 up and 10 back from it.
        Assert.Equal(new Vector3(0f, 2f, -10f), camera.transform.position);

        target.position = new Vector3(30f, 0f, 0f);
        UnityHost.RunSeconds(3f);
        // With the target moved to x = 30 the camera stops at x = 10, so following is limited to a
        // range.
        Assert.Equal(10f, camera.transform.position.x, 2);
        camera.Shake();
        UnityHost.RunSeconds(0.1f);
        // Shake moves the camera off x = 10 briefly, and within a further 0.5 seconds it settles
        // back.
        Assert.NotEqual(10f, camera.transform.position.x);
        UnityHost.RunSeconds(0.5f);
        Assert.Equal(10f, camera.transform.position.x, 2);
    }

    [Fact]
    public void TweenFadesTheColourStopsAtTheLastKeyAndRollsBack()
    {
        Start();
        // The object stays inactive until the renderer is assigned to the target field, so the
        // fade starts on activation with its target already set.
        var go = new GameObject("fade");
        go.SetActive(false);
        var tween = go.AddComponent<TweenCurveMeshColor>();
        Host.Scene.Set(tween, "target", go.AddComponent<MeshRenderer>());
        bool stopped = false;
        tween.SetStopCallback(() => stopped = true);
        go.SetActive(true);
        var renderer = go.GetComponent<MeshRenderer>();
        UnityHost.RunSeconds(0.5f);
        // Halfway through, alpha is between 0.3 and 0.7; by 1.1 seconds the stop callback has run
        // and isPlay is false.
        Assert.InRange(renderer.material.color.a, 0.3f, 0.7f);
        UnityHost.RunSeconds(0.6f);
        Assert.True(stopped && !tween.isPlay);
        tween.Rollback();
        Assert.Equal(Color.white, renderer.material.color);

        tween.Play();
        UnityHost.RunSeconds(0.5f);
        // Stopping with true mid-fade restores white, as Rollback does after a finished fade.
        tween.Stop(true);
        Assert.Equal(Color.white, renderer.material.color);
    }
}
