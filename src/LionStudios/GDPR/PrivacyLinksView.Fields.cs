using UnityEngine;
using UnityEngine.UI;

namespace LionStudios.GDPR
{
	public partial class PrivacyLinksView
	{
		public static PrivacyLinksView _Current;
		public static RectTransform _Empty;

		public static PrivacyLinksView _I
		{
			get { return _Current; }
		}

		/// <summary>
		/// Where the link buttons go; its parent's layout is rebuilt after each.
		/// </summary>
		[SerializeField]
		public Transform _Parent;

		[SerializeField]
		public Text text;

		/// <summary>
		/// Clears the mark of the link clicked before.
		/// </summary>
		public void Clean()
		{
			if (text != null)
				text.color = GDPRSettings.Get().baseFontColor;
		}
	}
}
