using UnityEngine;
using UnityEngine.UI;

namespace LionStudios.GDPR
{
	/// <summary>
	/// The popup that shows a privacy link's text. While it exists, new links get a bullet in front.
	/// </summary>
	public class PrivacyLinkListener : MonoBehaviour
	{
		public static PrivacyLinkListener _I;

		[SerializeField]
		public Text popupText;

		private void Awake()
		{
			_I = this;
		}
	}
}
