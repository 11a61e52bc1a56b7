using LionStudios;

namespace Highscore.Event
{
	/// <summary>
	/// Logs each attribution the Lion SDK reports.
	/// </summary>
	public class PrintingAttributionDelegate : IAttributionTrackingDelegate
	{
		public void OnAttribution(AttributionGameEvent attributionEvent)
		{
			CSharpUtil.EditorLog("Attribution: " + attributionEvent.eventName + ", install reported: " + attributionEvent.wasInstallReported);
		}
	}
}
