// Stand-in for DOTween (Demigiant), written from the game's callers: a tween, its settings and its eases.
using System;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>The eases the game uses (InOutSine) and DOTween's default (OutQuad).</summary>
	public enum Ease { Linear, OutQuad, InOutSine }

	/// <summary>A running tween or delayed call. It is stepped by the "[DOTween]" runner each frame.</summary>
	public class Tween
	{
		public object target;
		internal float duration, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal bool isIndependentUpdate, started, active = true;
		internal Action startup;
		internal Action<float> apply;
		internal TweenCallback onUpdate, onComplete;

		/// <summary>Stops the tween; with complete it first jumps to the end and calls OnComplete.</summary>
		public void Kill(bool complete = false)
		{
			if (!active) return;
			if (complete)
			{
				if (!started) { started = true; startup?.Invoke(); }
				apply?.Invoke(1f);
				active = false;
				onComplete?.Invoke();
			}
			active = false;
		}

		/// <summary>Advances by dt: the eased progress, OnUpdate, and OnComplete at the end.</summary>
		internal void Step(float dt)
		{
			if (!started) { started = true; startup?.Invoke(); }
			elapsed += dt;
			float p = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
			apply?.Invoke(Evaluate(ease, p));
			onUpdate?.Invoke();
			if (p >= 1f && active)
			{
				active = false;
				onComplete?.Invoke();
			}
		}

		internal static float Evaluate(Ease ease, float p)
		{
			switch (ease)
			{
				case Ease.Linear: return p;
				case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * p) - 1f);
				default: return -p * (p - 2f);
			}
		}
	}

	public sealed class Tweener : Tween { }

	/// <summary>The chained settings: each returns the tween it was called on.</summary>
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		/// <summary>true: the tween runs on unscaled time (it goes on while Time.timeScale is 0).</summary>
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}
}
