using System;
using System.Collections;
using UnityEngine;

namespace LionStudios.GDPR
{
	public static class Utility
	{
		/// <summary>
		/// A pending callback: Call runs OnCompleted once, logging (not throwing) what it throws.
		/// </summary>
		public class SafeCaller
		{
			public Action OnCompleted;

			public void Call()
			{
				Action onCompleted = OnCompleted;
				OnCompleted = null;
				try
				{
					if (onCompleted != null)
						onCompleted();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		private class Runner : MonoBehaviour
		{
		}

		private static Runner _Runner;

		/// <summary>
		/// The action as a callback that logs, instead of throwing, what it throws.
		/// </summary>
		public static Delegate CreateCallback(Action action)
		{
			return new Action(new SafeCaller { OnCompleted = action }.Call);
		}

		/// <summary>
		/// Runs the action after the given number of frames.
		/// </summary>
		public static void DelayedCall(int frames, Action action)
		{
			if (_Runner == null)
				_Runner = new GameObject("LionStudios.GDPR.Utility").AddComponent<Runner>();
			_Runner.StartCoroutine(WaitFrames(frames, action));
		}

		private static IEnumerator WaitFrames(int frames, Action action)
		{
			for (int i = 0; i < frames; i++)
				yield return null;
			action();
		}

		/// <summary>
		/// The size that fits: size scaled by limit / value (text width grows with its size), kept between
		/// minSize and size.
		/// </summary>
		public static float Remap(float value, float limit, float size, float minSize)
		{
			return Mathf.Clamp(size * limit / value, minSize, size);
		}
	}
}
