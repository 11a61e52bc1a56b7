/*
 * Holds the GDPR prompt's app name, prefab, banner height, colours, fonts and privacy links in one
 * asset, which is loaded from Resources on the first request and then cached in a static field for
 * later calls.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LionStudios.GDPR
{
	public class GDPRSettings : ScriptableObject 
	{
		public const string DirName = "LionStudios";
		public const string AssetDir = "Assets/LionStudios/Resources/";

		protected static GDPRSettings _Settings;

		[Header("Application Settings")]
		[SerializeField]
		public string appName;
		
		[SerializeField]
		public float fixItBannerHeight;
		[SerializeField]
		public BribeNor gdprPrefab;
		
		[Header("Customization")]
		[SerializeField]
		public Font font;

		[SerializeField]
		public float fontScale = 1.0f;


		[SerializeField]
		public Color titleFontColor;
		[SerializeField]
		public Color baseFontColor;
		[SerializeField]
		public Color secondaryColor;
		
		/// <summary>
		/// GDPRView turns border images on or off with this flag.
		/// </summary>
		[SerializeField]
		public bool showBorders = true;

		/// <summary>
		/// GDPRView applies this colour to every image in its background list.
		/// </summary>
		[SerializeField]
		public Color backgroundColor;
		
		[Header("Privacy Links")]
		[SerializeField]
		public List<string> privacyLinks;
		
		/// <summary>
		/// Looks up the asset named after this type in the Resources folders; if none is found, the
		/// cache stays null and the load is tried again on the next call.
		/// </summary>
		public static GDPRSettings Get() {
			if (_Settings == null) {
				_Settings = Resources.Load<GDPRSettings>(typeof(GDPRSettings).Name);
			}
			return _Settings;
		}

		public static void AddPrivacyLink(string link) {
			GDPRSettings settings = Get();
			// Keeps each link once, so adding the same link twice leaves a single entry.
			if (!settings.privacyLinks.Contains(link)) {
				settings.privacyLinks.Add(link);
			}
		}
	}

}
