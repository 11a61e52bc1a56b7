using UnityEngine;

public static class CSharpUtil
{
	/// <summary>
	/// A log line for development builds only.
	/// </summary>
	public static void EditorLog(string message)
	{
		if (Debug.isDebugBuild)
			Debug.Log(message);
	}
}
