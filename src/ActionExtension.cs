using System;
using System.Collections;
using UnityEngine;

public static class ActionExtension
{
    /// <summary>
    /// A coroutine that waits the seconds (game time), then runs the action.
    /// </summary>
    public static IEnumerator Delay(this Action action, float sec)
    {
        yield return new WaitForSeconds(sec);
        action();
    }
}
