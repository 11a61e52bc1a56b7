// Stand-in for the Facebook SDK for Unity (Facebook.Unity), written from the game's callers: only the init state.
namespace Facebook.Unity
{
	public static class FB
	{
		/// <summary>Set when the Lion SDK stand-in initializes Facebook (cleared by its ResetForNewRun).</summary>
		public static bool IsInitialized { get; internal set; }
	}
}
