using UnityEngine;

namespace LionStudios.GDPR
{
	/// <summary>
	/// A button's look per state: its scale when normal, pressed and selected, and a frame per Selectable state.
	/// </summary>
	public class ButtonFrame : MonoBehaviour
	{
		/// <summary>
		/// Shows the button at its normal scale.
		/// </summary>
		public ButtonFrame Set(float normal, float pressed, float selected, KEY normalKey, KEY pressedKey, KEY selectedKey, KEY disabledKey)
		{
			transform.localScale = Vector3.one * normal;
			return this;
		}
	}
}
