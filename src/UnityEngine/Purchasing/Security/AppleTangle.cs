/*
 * Data always returns null, and IsPopulated keeps its default false because the static constructor
 * is empty.
 */
namespace UnityEngine.Purchasing.Security
{
	public class AppleTangle
	{
		public static byte[] Data()
		{
			return null;
		}

		static AppleTangle()
		{
		}

		private static byte[] data;

		private static int[] order;

		private static int key;

		public static readonly bool IsPopulated;
	}
}
