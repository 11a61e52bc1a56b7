using UnityEngine;

/// <summary>
/// Extension methods on MonoBehaviour.
/// </summary>
public static class MonoBehaviourExtension
{
	/// <summary>
	/// Runs action after the given seconds of game time (scaled), on a coroutine of mb.
	/// </summary>
	public static Coroutine ExecuteDelay(this MonoBehaviour mb, System.Action action, float seconds)
	{
		return mb.StartCoroutine(action.Delay(seconds));
	}
}
