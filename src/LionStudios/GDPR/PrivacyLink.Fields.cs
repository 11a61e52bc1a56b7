using UnityEngine;

namespace LionStudios.GDPR
{
	public partial class PrivacyLink
	{
		private static StringTags _StringTags = StringTags.None;
		private static Transform _PreviousParent;
		private static string _Str;

		/// <summary>
		/// The links view: its text is the links' label, or the link clicked last.
		/// </summary>
		private static PrivacyLinksView _Current
		{
			get { return PrivacyLinksView._Current; }
		}

		/// <summary>
		/// The font of the links' labels (GDPRSettings.font); without one no link is created.
		/// </summary>
		public static void SetFont(Font font)
		{
			_Font = font;
		}
	}
}
