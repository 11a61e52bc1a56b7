using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// Animation Curve를 이용해서 작동하는 Tween
/// </summary>
public abstract class TweenCurve : MonoBehaviour
{
    /// <summary>
    /// 플레이 중지됐을 때 돌아가는 방향 설정
    /// </summary>
    [SerializeField]
    bool rollbackOrigin = false;

    /// <summary>
    /// 자동으로 시작할 것인가
    /// </summary>
    [HideInInspector]
    public bool autoPlay = true;

    /// <summary>
    /// 시간
    /// </summary>
    [SerializeField]
    public float curveSpeed = 1f;

    /// <summary>
    /// 커브
    /// </summary>
    [HideInInspector]
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 0, 0));

    #region variable

    // spec현재 paly 중인지
    private Action stopCallBack;

    /// <summary>
    /// True only between a successful Play and Stop. Stop returns early when this is false.
    /// </summary>
    private bool playing = false;

    float time = 0;

    #endregion

    #region protected

    /// <summary>
    /// 설정된 곡선에 대한 자리에 값을 설정할 경우에 작동한다
    /// </summary>
    protected abstract void OnUpdate(float factor);

    /// <summary>
    /// 작동하기 시작할 때 설정을 진행한다. false 반환시 Tween을 시작할 수 없게 한다
    /// </summary>
    protected abstract bool OnPlay();

    /// <summary>
    /// 작동을 중지했을 때 설정
    /// </summary>
    protected abstract void OnStop();

    #endregion

    #region public

    public void SetStopCallback(Action stop)
    {
        this.stopCallBack = stop;
    }

    public bool isPlay => playing;

    #endregion

    #region MonoBehaviour

    private void Start()
    {
        if (autoPlay)
            Play();
    }


    // Update is called once per frame
    void Update()
    {
        if (!playing)
            return;
        // Time advances by deltaTime times curveSpeed before the end check, so a speed of 2
        // finishes a 1 s curve in 0.5 s.
        time += Time.deltaTime * curveSpeed;

        // With no keys the tween never stops by itself and never calls OnUpdate.
        if (animationCurve.length == 0)
            return;

        // The tween stops at the last key's time, so OnUpdate never gets the curve's final value.
        if (time >= animationCurve[animationCurve.length - 1].time)
        {
            Stop();
            return;
        }
        OnUpdate(animationCurve.Evaluate(time));
    }

    #endregion
    public abstract void Rollback();
    #region play & stop

    /// <summary>
    /// Play
    /// </summary>
	public void Play(bool overlay = true)
    {
        // If overlay is false and the tween is playing, the call is ignored. Otherwise the tween
        // restarts from time 0.
        if (!overlay && playing)
            return;
        playing = true;
        time = 0f;
        // playing is set before OnPlay runs, so OnPlay sees the tween as active. Returning false
        // cancels the start.
        if (OnPlay() == false)
            playing = false;
    }

    /// <summary>
    /// Stop. rollback is true that restore the original value.
    /// </summary>
	public void Stop(bool rollback = false)
    {
        if (playing == false)
            return;

        // make state.
        playing = false;

        OnStop();

        if (rollback)
            Rollback();

        // The callback runs after OnStop, and only when a tween that was playing is stopped.
        if (stopCallBack != null)
            stopCallBack();
    }

    #endregion

    public static void RegisterUndo(string name, params UnityEngine.Object[] objects)
    {
    }

    public enum Style
    {
        /// <summary>
        /// 재생이 끝나면 멈춘다
        /// </summary>
        Once,

        /// <summary>
        /// 시작점부터 따온다
        /// </summary>
        Loop,

        /// <summary>
        /// 왕복하싑시오
        /// </summary>
        PingPong
    }
}
