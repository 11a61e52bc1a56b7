using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small UI helpers shared by the screens.
/// </summary>
public static class CommonUtils
{
	/// <summary>
	/// Flashes a text that just changed: it turns to from at once and fades back to to over duration
	/// seconds. The tween targets the text, so DOTween.Kill(text) stops it.
	/// </summary>
	public static void StringUpdateEffect(Text text, Color from, Color to, float duration)
	{
		DOTween.Kill(text);
		text.color = from;
		text.DOColor(to, duration);
	}
}
