using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Short forms for starting, stopping and delaying coroutines.
/// </summary>
public static class CoroutineExtension
{
    /// <summary>
    /// Starts the routine on mb. The flag is the callers' own and changes nothing here.
    /// </summary>
    public static Coroutine Run(this MonoBehaviour mb, IEnumerator routine, bool flag = true)
    {
        return mb.StartCoroutine(routine);
    }

    public static void Stop(this Coroutine co, MonoBehaviour owner)
    {
        owner.StopCoroutine(co);
    }

    public static IEnumerator WaitEndOfFrame(this MonoBehaviour mb, Action action)
    {
        yield return new WaitForEndOfFrame();
        action();
    }

    public static IEnumerator WaitForSeconds(this MonoBehaviour mb, float seconds, Action action)
    {
        return action.Delay(seconds);
    }

    public static IEnumerator AtNextFrame(this MonoBehaviour mb, Action action)
    {
        yield return null;
        action();
    }
}
