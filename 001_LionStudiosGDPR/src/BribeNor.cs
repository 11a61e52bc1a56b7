using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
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

		private static BribeNor _Singleton;
		/// <summary>
		/// Kept per instance, unlike the static fields, so every new instance starts uninitialised.
		/// </summary>
		private bool _Initialized = false;

		public static bool CanShowGdpr {
			get
			{
				return false;
			}
		}

		public static void Initialize(UserStatus userStatus) {
			return;
		}

		public static void Show() {
            return;
		}

		public static void HideBanner() {
            return;
		}

		private static void SetDoesNotApply() {
			return;
		}

		/// <summary>
		/// Anyone can read this, but only this class can set it.
		/// </summary>
		public static UserStatus Status { get; private set; }
        public static bool Active {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// These events are static, so each handler keeps its target alive until it is removed.
        /// Unsubscribe before destroying the subscriber.
        /// </summary>
        public static event Action OnGDPRAppliesUnknown;
        public static event Action OnCompleted;
		public static event Action OnOpen;
		public static event Action OnClosed;
		public static event Action OnAnalyticsConsentUpdated;
		public static event Action OnAdConsentUpdated;

		public static BribeNor GetGDPR() {
			return null;
		}

		private static Settings _PrivacySettings;

		private void Init() {
		}

		private void SetTitleName() {
		}

		private void OnGameStart() {
		}

		private void ShowDynamic() {
		}

		public void ShowPrompt(int prompt = 0) {
			return;
		}

		public void Awesome() {
			return;
		}

		public void Accept(bool closePanel) {
			return;
		}

		public void ShowPolicyBanner() {
			return;
		}

		private void SetFixItBannerHeight() {
			return;
		}

		public void Localize() {
			return;
		}

		public void UpdateFormatting() {
			return;
		}

		private void SetActivePrompt(int index) {
			return;
		}

		public static bool Completed
		{
			get
			{
				return false;
			}
		}

		private static void SetGDPRCompleted() {
			return;
		}

        public static bool AdConsentGranted
        {
            get
            {
                return false;
            }
        }

		private static void SetAdConsent(bool value) {
			return;
		}

		public static bool AnalyticsConsentGranted
		{
			get
			{
				return false;
			}
		}

		private static void SetAnalyticsConsent(bool value) {
			return;
		}

		/// <summary>
		/// Persisted choices. completed records that the prompt was finished, while analytics and
		/// ads hold the two consent answers.
		/// </summary>
		public class Settings : PersistentData<Settings>
		{
			public bool completed;
			public bool analytics;
			public bool ads;
		}
	}

}
