// Part of the Unity engine stand-in (not Unity's code): time, logging, application, saved preferences,
// resources, screen, input and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            // Real time here is only the sum of the frame steps and of AdvanceRealtime. Unity
            // reads the system clock, so in this stub real time stays still between calls however
            // long they take.
            realtimeSinceStartup += dt;
        }
        /// <summary>Real time goes on while no frame runs (the app paused).</summary>
        internal static void AdvanceRealtime(float seconds) => realtimeSinceStartup += seconds;
        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public enum LogType { Error, Warning, Log, Exception }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public static class Debug
    {
        /// <summary>
        /// This is always true in this stub, while Unity gives true only in the Editor or in a
        /// development build.
        /// </summary>
        public static bool isDebugBuild => true;
        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");

        static void Write(LogType type, object message, string stackTrace = "")
        {
            string text = message == null ? "Null" : message.ToString();
            UnityHost.LogWriter?.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Raise(text, stackTrace, type);
        }
    }

    public enum SystemLanguage { English = 10, Korean = 23 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        static string dataPath;
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandIn", identifier);
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            internal set => dataPath = value;
        }
        /// <summary>
        /// The identifier, version and systemLanguage are fixed values in this stub. Unity reads
        /// the first two from the player settings and the language from the device.
        /// </summary>
        public static string identifier => "com.example.game";
        public static string version => "1.0.0";
        public static SystemLanguage systemLanguage => SystemLanguage.English;

        internal static readonly List<string> openedUrls = new List<string>();

        /// <summary>
        /// Nothing is opened in this stub: the URL is kept in openedUrls and logged. Unity hands it
        /// to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Debug.Log("[OpenURL] " + url);
        }

        /// <summary>The thread that runs the frames; logMessageReceived hears only the messages logged on it.</summary>
        internal static int mainThread;

        /// <summary>A new process: nobody listens to the log yet.</summary>
        internal static void ForgetLogListeners() { logMessageReceived = null; logMessageReceivedThreaded = null; }

        internal static void Raise(string condition, string stackTrace, LogType type)
        {
            if (Environment.CurrentManagedThreadId == mainThread) logMessageReceived?.Invoke(condition, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values != null) return values;
                values = File.Exists(FilePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, JsonElement>();
                return values;
            }
        }
        /// <summary>
        /// Each set rewrites the whole file at once. Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, object v) { Values[key] = JsonSerializer.SerializeToElement(v); Save(); }
        internal static void Forget() => values = null;

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = type.Name;
            Runtime.InvokeAsset(so, "Awake");
            Runtime.InvokeAsset(so, "OnEnable");
            return so;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();
        static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (registered.TryGetValue(path, out var o) && !ReferenceEquals(o, null) && systemTypeInstance.IsInstanceOfType(o)) return o;
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                if (texts.TryGetValue(path, out var t)) return t;
                var dir = Path.GetDirectoryName(Path.Combine(folder, path));
                if (Directory.Exists(dir))
                    foreach (var f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                    {
                        var asset = new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
                        texts[path] = asset;
                        return asset;
                    }
            }
            // Only text assets are read from disk, from a Resources folder beside the program. An
            // object of any other type is found only through registered and is otherwise null,
            // whereas Unity loads any asset type.
            return null;
        }
        /// <summary>
        /// Both unload calls here free nothing, while Unity releases the assets from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    public static class Screen
    {
        public static int width { get; } = 1080;
        public static int height { get; } = 1920;
    }

    public enum KeyCode { M = 109 }

    /// <summary>Nothing is pressed: the game's input comes from the host's touch lines.</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => false;
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad = 0, BeforeSceneLoad = 1 }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
        public RuntimeInitializeLoadType loadType { get; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName, int order) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
