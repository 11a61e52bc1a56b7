using System;
using System.Collections.Generic;
using UnityEngine;

public class TimeManager : MonoBehaviourSingleton<TimeManager>
{
    // 시간
    private float gameTime;
    private float scaledGameTime;
    /// <summary>
    /// This holds Unix seconds from GetCurrentTime, not game time, so it does not follow pause or
    /// timeScale.
    /// </summary>
    private int myGameTime;
    /// <summary>
    /// Set to realtimeSinceStartup when the app is paused. It is read on resume.
    /// </summary>
    private double pauseTime;
    /// <summary>
    /// Holds only the length of the most recent pause; it is overwritten on each resume.
    /// </summary>
    private double pausedTime;

    // TimeScale_02
    /// <summary>
    /// 시간 조정 제어 = TimeScale_02
    /// </summary>
    private List<Action> timeControlList = new List<Action>();

    /// <summary>
    /// 시간의 비율
    /// </summary>
    private float timeScale = 1.0f;

    /// <summary>
    /// 중력
    /// </summary>
    private Vector3 gravity = Physics.gravity;

    /// <summary>
    /// 자신이 측정한 시간
    /// </summary>
    public int GetMyTime { get { return myGameTime; } }

    /// <summary>
    /// 시간의 비율
    /// </summary>
    public float GetTimeScale { get { return timeScale; } }

    #region Mono

    void Start()
    {
        gameTime = 0;
        scaledGameTime = 0;
        myGameTime = 0;
        timeScale = 1;
    }

    void Update()
    {
        float t = Time.deltaTime;

        gameTime += t;

        // Scaled time moves at timeScale per second. At 0.5, one real second adds 0.5.
        scaledGameTime += (t * timeScale);

        myGameTime = GetCurrentTime();
    }

    #endregion

    #region Time

    /// <summary>
    /// 정수형 일(day 단위)
    /// </summary>
    /// <returns></returns>
    public int GetCurrentDay()
    {
        // Counts whole UTC days since the Unix epoch, truncated, so the value changes at UTC
        // midnight rather than local midnight.
        return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalDays;
    }

    /// <summary>
    /// 정수형 초(second)
    /// </summary>
    /// <returns></returns>
    public int GetCurrentTime()
    {
        // Fits in int only until early 2038, after which the cast overflows.
        return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }

    /// <summary>
    /// 현재 시간(초)를 반환.
    /// 일시정지랑 TimeScale 조정에도 시간이 조정됨.
    /// </summary>
    public float GetGameTime()
    {
        return gameTime;
    }

    /// <summary>
    /// 현재 시간(초)를 반환.
    /// 일시정지에는 시간이 조정되지 않음
    /// </summary>
    public float GetScaledGameTime()
    {
        return scaledGameTime;
    }

    /// <summary>
    /// OnApplicationPause(true)로 경과된 시간을 가져옴
    /// </summary>
    /// <returns></returns>
    public double GetPausedTime()
    {
        return pausedTime;
    }

    /// <summary>
    /// 오늘 밤 (날짜) 00 시 까지의 시간(초) 가져 오기
    /// </summary>
    /// <returns></returns>
    public int GetNextDayRemainTime()
    {
        DateTime now = DateTime.Now;

        // Uses local time, so the result counts down to local midnight. At 23:59:30 it returns 30.
        return (int)(now.Date.AddDays(1) - now).TotalSeconds;
    }

    #endregion

    private void OnApplicationPause(bool pause)
    {
        if (pause)
            pauseTime = Time.realtimeSinceStartup;
        else
            pausedTime = Time.realtimeSinceStartup - pauseTime;
    }

    // ===================================================================== //
    // ===                                TimeScale
    // ===================================================================== //
    /// <summary>
    /// 시간 조정에 액션 추가
    /// </summary>
    public void AddTimeControlAction(Action callback)
    {
        // Null callbacks are ignored. The same callback can be added more than once and will then
        // run once per add.
        if (callback != null)
            timeControlList.Add(callback);
    }

    /// <summary>
    /// 시간 조정에 액션 제거
    /// </summary>
    public void RemoveTimeControlAction(Action callback)
    {
        // Remove drops only the first matching entry.
        if (callback != null)
            timeControlList.Remove(callback);
    }

    /// <summary>
    /// 시간의 비율 변경
    /// </summary>
    /// <param name="scale"></param>
    public void SetTimeScale(float scale)
    {
        // 시간 비율 설정
        timeScale = scale;

        // 시간 조절 제어 순으로 설정한 시간 비율 설정
        int count = timeControlList.Count;
        // Callbacks run in the order they were added.
        for (int i = 0; i < count; ++i)
            timeControlList[i]();
    }
}
