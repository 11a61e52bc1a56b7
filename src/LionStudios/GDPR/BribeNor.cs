/*
 * Holds a user's GDPR consent choices and shows the consent prompt, mostly through static members.
 * Initialize records the user status and loads the saved privacy settings. It then either grants
 * both consents, raises OnGDPRAppliesUnknown, shows the prompt, or raises OnCompleted. Show builds
 * one prompt instance from the settings prefab through GetGDPR, and the first ShowPrompt on it
 * runs Init to wire the toggles, strings, links and looks. All choices live in the static
 * _PrivacySettings, and each setter changes one flag, saves it locally and raises its event, so
 * the settings must be loaded before any setter runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace LionStudios.GDPR
{
	public partial class BribeNor : MonoBehaviour 
	{
		[SerializeField]
		public GameObject[] _Prompts;
		[SerializeField]
		public Toggle _AnalyticsConsentToggle;
		[SerializeField]
		public Toggle _AdConsentToggle;
		[SerializeField]
		public GameObject _Panels;
		[SerializeField]
		public GameObject _FixItBanner;

		/// <summary>
		/// The one prompt instance shared by the static members: GetGDPR sets it, and HideBanner
		/// and Active only read it.
		/// </summary>
		private static BribeNor _Singleton;
		/// <summary>
		/// Kept per instance so that repeated ShowPrompt calls wire the toggles and create the
		/// privacy links only once.
		/// </summary>
		private bool _Initialized = false;

		public static bool CanShowGdpr {
			get
			{
				// For example, Status Applies with no settings asset or no prefab gives false, so
				// Initialize shows nothing.
				return Status == UserStatus.Applies && GDPRSettings.Get() != null && GDPRSettings.Get().gdprPrefab != null;
			}
		}

		/// <summary>
		/// Reads the saved choices; asks for them where GDPR applies and they were never completed.
		/// </summary>
		public static void Initialize(UserStatus userStatus) {
			Status = userStatus;
			// Loaded before branching so that Completed reads the saved flag and SetDoesNotApply
			// has a record to write into.
			_PrivacySettings = Settings.Load();
			if (userStatus == UserStatus.DoesNotApply) {
				SetDoesNotApply();
			} else if (userStatus == UserStatus.Unknown) {
				if (OnGDPRAppliesUnknown != null) OnGDPRAppliesUnknown();
			} else if (!Completed && CanShowGdpr) {
				Show();
			} else if (Completed) {
				// On every start with a finished prompt, listeners are still told through
				// OnCompleted.
				if (OnCompleted != null) OnCompleted();
			}
		}

		public static void Show() {
			// Null when no prefab is configured; Show then does nothing and OnOpen is not raised.
			BribeNor gdpr = GetGDPR();
			if (gdpr != null) {
				gdpr.ShowDynamic();
			}
		}

		public static void HideBanner() {
			if (_Singleton != null) {
				// Does nothing until the prompt has been created.
				_Singleton._FixItBanner.SetActive(false);
			}
		}

		private static void SetDoesNotApply() {
			// Each setter saves and raises its own event, then the completion raises OnCompleted,
			// so three saves happen in a row.
			SetAnalyticsConsent(true);
			SetAdConsent(true);
			SetGDPRCompleted();
		}

		public static UserStatus Status { get; private set; }
        public static bool Active {
            get
            {
                // False before the prompt exists, and afterwards true only while the panel root is
                // active.
                return _Singleton != null && _Singleton._Panels.activeSelf;
            }
        }

        public static event Action OnGDPRAppliesUnknown;
        public static event Action OnCompleted;
		public static event Action OnOpen;
		public static event Action OnClosed;
		public static event Action OnAnalyticsConsentUpdated;
		public static event Action OnAdConsentUpdated;

		/// <summary>
		/// The prompt, made once from GDPRSettings.gdprPrefab; null without one.
		/// </summary>
		public static BribeNor GetGDPR() {
			if (_Singleton == null) {
				GDPRSettings settings = GDPRSettings.Get();
				if (settings == null || settings.gdprPrefab == null) {
					return null;
				}
				// Made only on the first successful call; later calls return the same object.
				_Singleton = Instantiate(settings.gdprPrefab);
			}
			return _Singleton;
		}

		/// <summary>
		/// Null until Initialize or ShowPrompt loads it; the consent and Completed getters report
		/// false while it is null.
		/// </summary>
		private static Settings _PrivacySettings;

		/// <summary>
		/// Runs once the panels are on screen: the toggles, the strings, the privacy links (their labels read the
		/// parsed strings) and the looks.
		/// </summary>
		private void Init() {
			if (_Initialized) {
				return;
			}
			_Initialized = true;
			// Each toggle reads the current flag through the getter lambda and writes changes
			// through the static setter.
			_AnalyticsConsentToggle.Init(() => AnalyticsConsentGranted, SetAnalyticsConsent);
			_AdConsentToggle.Init(() => AdConsentGranted, SetAdConsent);
			Localize();
			GDPRSettings settings = GDPRSettings.Get();
			PrivacyLink.SetFont(settings.font);
			// One link is created per configured URL, under PrivacyLinksView._I._Parent.
			foreach (string url in settings.privacyLinks) {
				PrivacyLink.Create(PrivacyLinksView._I._Parent, url);
			}
			UpdateFormatting();
			SetTitleName();
		}

		private void SetTitleName() {
			// Inactive children are included, so titles in hidden prompts also get the app name.
			foreach (Text text in GetComponentsInChildren<Text>(true)) {
				if (text.name == "Title") {
					text.text = GDPRSettings.Get().appName;
				}
			}
		}

		private void OnGameStart() {
		}

		private void ShowDynamic() {
			ShowPrompt();
			if (OnOpen != null) OnOpen();
		}

		public void ShowPrompt(int prompt = 0) {
			// Covers a direct ShowPrompt call on an instance when Initialize never ran.
			if (_PrivacySettings == null) {
				_PrivacySettings = Settings.Load();
			}
			_Panels.SetActive(true);
			Init();
			SetActivePrompt(prompt);
		}

		/// <summary>
		/// Raises, in order, OnAnalyticsConsentUpdated, OnAdConsentUpdated, OnCompleted and
		/// OnClosed.
		/// </summary>
		public void Awesome() {
			SetAnalyticsConsent(true);
			SetAdConsent(true);
			Accept(true);
		}

		/// <summary>
		/// Accept(false) marks completion but leaves the panels open and does not raise OnClosed.
		/// </summary>
		public void Accept(bool closePanel) {
			SetGDPRCompleted();
			if (closePanel) {
				_Panels.SetActive(false);
				if (OnClosed != null) OnClosed();
			}
		}

		public void ShowPolicyBanner() {
			_FixItBanner.SetActive(true);
			SetFixItBannerHeight();
		}

		private void SetFixItBannerHeight() {
			RectTransform banner = _FixItBanner.GetComponent<RectTransform>();
			// Keeps the banner's current width and takes only its height from the settings.
			banner.sizeDelta = new Vector2(banner.sizeDelta.x, GDPRSettings.Get().fixItBannerHeight);
		}

		public void Localize() {
			GetComponentInChildren<GDPRLocalization>(true).ParseStrings();
		}

		public void UpdateFormatting() {
			GDPRView view = GetComponentInChildren<GDPRView>(true);
			view.UpdateFormatting();
			// ScaleFonts skips a repeat of its last scale, so calling this again does not rescale.
			view.ScaleFonts(GDPRSettings.Get().fontScale);
		}

		private void SetActivePrompt(int index) {
			for (int i = 0; i < _Prompts.Length; i++) {
				// For example, index 1 with three prompts leaves only the second active; an index
				// outside the range hides all of them.
				_Prompts[i].SetActive(i == index);
			}
		}

		public static bool Completed
		{
			get
			{
				return _PrivacySettings != null && _PrivacySettings.completed;
			}
		}

		private static void SetGDPRCompleted() {
			// Expects _PrivacySettings to be loaded already, as it is by Initialize or ShowPrompt.
			_PrivacySettings.completed = true;
			_PrivacySettings.SaveLocal();
			if (OnCompleted != null) OnCompleted();
		}

        public static bool AdConsentGranted
        {
            get
            {
                return _PrivacySettings != null && _PrivacySettings.ads;
            }
        }

		private static void SetAdConsent(bool value) {
			_PrivacySettings.ads = value;
			_PrivacySettings.SaveLocal();
			if (OnAdConsentUpdated != null) OnAdConsentUpdated();
		}

		public static bool AnalyticsConsentGranted
		{
			get
			{
				return _PrivacySettings != null && _PrivacySettings.analytics;
			}
		}

		private static void SetAnalyticsConsent(bool value) {
			_PrivacySettings.analytics = value;
			_PrivacySettings.SaveLocal();
			if (OnAnalyticsConsentUpdated != null) OnAnalyticsConsentUpdated();
		}

		/// <summary>
		/// The three flags behind the static getters; every setter saves the record locally right
		/// after a change.
		/// </summary>
		public class Settings : PersistentData<Settings>
		{
			public bool completed;
			public bool analytics;
			public bool ads;
		}
	}

}
