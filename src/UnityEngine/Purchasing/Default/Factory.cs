/*
 * Static factory whose Create method gives no IWindowsIAP instance.
 */
using UnityEngine.Purchasing;

namespace UnityEngine.Purchasing.Default
{
	public class Factory
	{
		public static IWindowsIAP Create(bool mocked)
		{
			// The mocked flag is ignored, so callers always receive null.
			return null;
		}
	}
}
