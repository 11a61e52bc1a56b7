using System;
using System.Collections.Generic;
using UnityEngine;

namespace LionStudios.GDPR
{
	/// <summary>
	/// The prompt's strings per language, the language in use and the privacy link chosen last.
	/// </summary>
	public static class EN
	{
		public enum _Type
		{
			English,
			Korean
		}

		public static int LanguageId;

		/// <summary>
		/// Raised with the privacy link's label whenever the strings are parsed.
		/// </summary>
		public static EventHandler<string> LanguageChanged;

		/// <summary>
		/// The localization of the open prompt; its callback is pending until its strings are parsed.
		/// </summary>
		public static GDPRLocalization CurrentLanguage;

		public static readonly Dictionary<_Type, Dictionary<KEY, string>> Lang = new Dictionary<_Type, Dictionary<KEY, string>>
		{
			{ _Type.English, new Dictionary<KEY, string> { { KEY._GDPR_Privacy_Link, "Privacy Policy" } } },
			{ _Type.Korean, new Dictionary<KEY, string> { { KEY._GDPR_Privacy_Link, "개인정보 처리방침" } } }
		};

		/// <summary>
		/// Marks the clicked link's label and opens its address.
		/// </summary>
		public static void _SetPrivacyLink(string url)
		{
			if (PrivacyLinksView._Current != null && PrivacyLinksView._Current.text != null)
				PrivacyLinksView._Current.text.color = GDPRSettings.Get().secondaryColor;
			Application.OpenURL(url);
		}
	}
}
