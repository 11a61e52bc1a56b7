// Stand-in for DOTween (Demigiant), written from the game's callers: the tween list and its frame runner.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DG.Tweening.Core.DOTweenComponent runner;

		/// <summary>Kills every tween whose target is targetOrId; returns how many.</summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (var t in tweens.ToArray())
				if (t.active && Equals(t.target, targetOrId)) { t.Kill(complete); n++; }
			return n;
		}

		/// <summary>Starts a tween: the runner, a hidden "[DOTween]" object, is made on first use and again after it was destroyed
		/// (the tweens of a destroyed runner die with it).</summary>
		internal static T Add<T>(T t) where T : Tween
		{
			if (runner == null)
			{
				if (!ReferenceEquals(runner, null)) tweens.Clear();
				var go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DG.Tweening.Core.DOTweenComponent>();
			}
			tweens.Add(t);
			return t;
		}

		/// <summary>One frame: scaled or unscaled time per tween; a tween whose Unity target was destroyed is dropped, and one
		/// whose callback throws is logged and dropped.</summary>
		internal static void Update(float deltaTime, float unscaledDeltaTime)
		{
			foreach (var t in tweens.ToArray())
			{
				if (!t.active) continue;
				if (t.target is UnityEngine.Object o && o == null) { t.active = false; continue; }
				try { t.Step(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime); }
				catch (Exception ex) { t.active = false; Debug.LogException(ex); }
			}
			tweens.RemoveAll(t => !t.active);
		}
	}

	public static class DOVirtual
	{
		/// <summary>Calls callback after delay seconds (unscaled time unless ignoreTimeScale is false).</summary>
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			return DOTween.Add(new Tween { duration = delay, isIndependentUpdate = ignoreTimeScale, ease = Ease.Linear, onComplete = callback });
		}
	}

	/// <summary>The DOxxx shortcuts the game calls.</summary>
	public static class ShortcutExtensions
	{
		/// <summary>Tweens sizeDelta from its value when the tween starts to endValue.</summary>
		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			var t = new Tweener { target = target, duration = duration };
			Vector2 from = default;
			t.startup = () => from = target.sizeDelta;
			t.apply = e =>
			{
				float x = from.x + (endValue.x - from.x) * e, y = from.y + (endValue.y - from.y) * e;
				target.sizeDelta = snapping ? new Vector2((float)Math.Round(x), (float)Math.Round(y)) : new Vector2(x, y);
			};
			return DOTween.Add(t);
		}

		/// <summary>Tweens a UI graphic's colour (e.g. a text's colour flash, killed with DOTween.Kill(text)).</summary>
		public static Tweener DOColor(this Graphic target, Color endValue, float duration)
		{
			var t = new Tweener { target = target, duration = duration };
			Color from = default;
			t.startup = () => from = target.color;
			t.apply = e => target.color = new Color(from.r + (endValue.r - from.r) * e, from.g + (endValue.g - from.g) * e,
				from.b + (endValue.b - from.b) * e, from.a + (endValue.a - from.a) * e);
			return DOTween.Add(t);
		}
	}
}

namespace DG.Tweening.Core
{
	/// <summary>The runner on the "[DOTween]" object: steps every tween once a frame.</summary>
	public sealed class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
		}
	}
}
