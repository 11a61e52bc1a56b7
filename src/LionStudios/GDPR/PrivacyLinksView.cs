/*
 * Registers the most recently enabled view as PrivacyLinksView._Current.
 */
using UnityEngine;

namespace LionStudios.GDPR
{
	public partial class PrivacyLinksView : MonoBehaviour
	{
		private void OnEnable()
		{
			PrivacyLinksView._Current = this;
		}
	}
}
