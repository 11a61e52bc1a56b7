// Stand-in for Valrebex.SecureKeyLoader (the game's hidden-key loader), written from its one caller (Highscore.Analytics).
// It holds no key and decodes nothing: FireBaseOption is null, so the caller keeps Firebase's default app.
namespace Valrebex
{
	public static class SecureKeyLoader
	{
		public class Loader
		{
			public string ApiKey;
			public string AppId;
			public string ProjectId;
			public string StorageBucket;
		}

		public static Loader FireBaseOption
		{
			get { return null; }
		}
	}
}
