using UnityEngine;

namespace LionStudios.GDPR
{
	/// <summary>
	/// A button's look per state: its scale when normal, pressed and selected, and a frame per Selectable state.
	/// </summary>
	public class ButtonFrame : MonoBehaviour
	{
		public float normalScale = 1f;
		public float pressedScale = 1f;
		public float selectedScale = 1f;
		public KEY normalFrame;
		public KEY pressedFrame;
		public KEY selectedFrame;
		public KEY disabledFrame;

		public ButtonFrame Set(float normal, float pressed, float selected, KEY normalKey, KEY pressedKey, KEY selectedKey, KEY disabledKey)
		{
			normalScale = normal;
			pressedScale = pressed;
			selectedScale = selected;
			normalFrame = normalKey;
			pressedFrame = pressedKey;
			selectedFrame = selectedKey;
			disabledFrame = disabledKey;
			transform.localScale = Vector3.one * normalScale;
			return this;
		}
	}
}
