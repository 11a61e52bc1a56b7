using UnityEngine;
using System.Collections.Generic;

namespace LionStudios.GDPR
{
	public class GDPRLocalization : MonoBehaviour 
	{
		/// <summary>
		/// Languages this prompt supports, serialized so it can be filled in the Inspector.
		/// </summary>
		public List<SystemLanguage> availableLanguages;

		/// <summary>
		/// Pending until the strings are parsed, then null.
		/// </summary>
		private Utility.SafeCaller _Callback;

		private void Awake() {
			EN.CurrentLanguage = this;
			_Callback = new Utility.SafeCaller { OnCompleted = RaiseLanguageChanged };
		}

		public Utility.SafeCaller GetCallback() {
			return _Callback;
		}

		/// <summary>
		/// Takes the device's language when it is available (else English) and hands the new strings on.
		/// </summary>
		public void ParseStrings() {
			SystemLanguage language = availableLanguages.Contains(Application.systemLanguage) ? Application.systemLanguage : SystemLanguage.English;
			EN._Type type;
			EN.LanguageId = (int)(System.Enum.TryParse(language.ToString(), out type) ? type : EN._Type.English);
			Utility.SafeCaller callback = _Callback;
			_Callback = null;
			if (callback != null) {
				callback.Call();
			} else {
				RaiseLanguageChanged();
			}
		}

		private void RaiseLanguageChanged() {
			if (EN.LanguageChanged != null) {
				EN.LanguageChanged(this, EN.Lang[(EN._Type)EN.LanguageId][KEY._GDPR_Privacy_Link]);
			}
		}
	}

}
