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

		public void ParseStrings() {
			return;
		}
	}

}
