// Stand-in for the Firebase Unity SDK (Firebase, Firebase.Analytics), written from the game's callers: dependencies are
// always available, apps are plain objects, and analytics events are logged and kept for tests.
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
	public enum DependencyStatus { Available }

	public sealed class AppOptions
	{
		public string ApiKey { get; set; }
		public string AppId { get; set; }
		public string ProjectId { get; set; }
		public string StorageBucket { get; set; }
	}

	public sealed class FirebaseApp
	{
		static FirebaseApp defaultInstance;

		/// <summary>Already completed with Available (its continuations run on a pool thread, as in Firebase).</summary>
		public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);

		/// <summary>The default app, made on first use.</summary>
		public static FirebaseApp DefaultInstance
		{
			get { lock (typeof(FirebaseApp)) return defaultInstance ?? (defaultInstance = new FirebaseApp()); }
		}

		public static FirebaseApp Create(AppOptions options)
		{
			Debug.Log("[Firebase] Create app " + options.AppId);
			lock (typeof(FirebaseApp)) return defaultInstance = new FirebaseApp();
		}

		public void Destroy()
		{
			lock (typeof(FirebaseApp)) if (defaultInstance == this) defaultInstance = null;
		}
	}
}

namespace Firebase.Analytics
{
	public sealed class Parameter
	{
		public string Name { get; }
		public object Value { get; }
		public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
		public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
		public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }
		public override string ToString() => Name + "=" + Value;
	}

	public static class FirebaseAnalytics
	{
		public const string EventAddPaymentInfo = "add_payment_info";
		public const string EventPurchase = "purchase";

		/// <summary>For tests: the names of the events logged, in order.</summary>
		public static readonly List<string> LoggedEvents = new List<string>();

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			lock (LoggedEvents) LoggedEvents.Add(name);
			Debug.Log("[Firebase] LogEvent " + name + (parameters == null ? "" : " (" + string.Join<Parameter>(", ", parameters) + ")"));
		}
	}
}
