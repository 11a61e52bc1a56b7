using System.Threading;

namespace Highscore.Event
{
	/// <summary>
	/// Start-up flags that may be completed on another thread (Firebase answers on a worker thread); whoever waits
	/// for a set of them reads them on the main thread.
	/// </summary>
	public static class FlagListener
	{
		public static void FlagComplete(ref bool flag)
		{
			Volatile.Write(ref flag, true);
		}

		public static bool IsComplete(ref bool flag)
		{
			return Volatile.Read(ref flag);
		}
	}
}
