// The engine stand-in's own host-facing part (not a Unity API): what the host program does in Unity's place —
// load a scene, run frames, deliver input and physics reports, register the objects Resources.Load is asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        /// <summary>Where Debug.Log prints; null prints nothing.</summary>
        public static TextWriter LogWriter { get; set; } = Console.Out;
        public const float FrameTime = 1f / 60f;
        static List<string> guiTexts = new List<string>();

        /// <summary>Forgets the scene, time, resources and input, and points the saved data at a folder.</summary>
        public static void Reset(string persistentDataPath = null)
        {
            Runtime.Clear();
            Application.openedUrls.Clear();
            Application.ForgetLogListeners();
            Application.mainThread = Environment.CurrentManagedThreadId;
            Resources.registered.Clear();
            Time.Reset();
            guiTexts = new List<string>();
            IMGUIInput.EndFrame();
            if (persistentDataPath != null) Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Forget();
        }

        /// <summary>Runs the [RuntimeInitializeOnLoadMethod] methods of the given load type, as Unity does at start-up.</summary>
        public static void RunStartupMethods(RuntimeInitializeLoadType loadType)
        {
            try { Assembly.Load("Assembly-CSharp"); } catch (IOException) { }
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!asm.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine")) continue;
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var a = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (a != null && a.loadType == loadType) m.Invoke(null, null);
                    }
            }
        }

        /// <summary>Objects made inside this scope are a loaded scene: Awake and OnEnable run when it ends, after
        /// every serialized field has been set.</summary>
        public static IDisposable LoadingScene()
        {
            Runtime.deferAwake = true;
            return new Scope(() => { Runtime.deferAwake = false; Runtime.AwakenAll(); });
        }

        /// <summary>Objects made inside this scope are prefab assets: not in the scene, no messages.</summary>
        public static IDisposable BuildingPrefabs()
        {
            Runtime.creatingAssets = true;
            return new Scope(() => Runtime.creatingAssets = false);
        }

        public static void RegisterResource(string path, Object obj) => Resources.registered[path] = obj;

        public static void Frame(float deltaTime = FrameTime)
        {
            Runtime.Frame(deltaTime);
            guiTexts = IMGUIInput.DrawnTexts.ToList();
        }
        public static void RunFrames(int count, float deltaTime = FrameTime) { for (int i = 0; i < count; i++) Frame(deltaTime); }
        public static void RunSeconds(float seconds) { for (float t = 0; t < seconds; t += FrameTime) Frame(); }


        /// <summary>The next IMGUI button or toggle drawn with this label is pressed.</summary>
        public static void PressGUI(string label) => IMGUIInput.Press(label);
        /// <summary>The next IMGUI text field drawn gets this text.</summary>
        public static void TypeGUI(string text) => IMGUIInput.Type(text);
        /// <summary>The IMGUI texts drawn in the last frame, in order.</summary>
        public static IReadOnlyList<string> GUITexts => guiTexts;
        /// <summary>The addresses Application.OpenURL was asked to open since the last Reset.</summary>
        public static IReadOnlyList<string> OpenedUrls => Application.openedUrls;

        /// <summary>What Unity's physics reports when two colliders start to overlap: OnTriggerEnter on both sides
        /// (and on a rigidbody's object above a collider).</summary>
        public static void TriggerEnter(GameObject a, GameObject b) => Trigger("OnTriggerEnter", a, b);

        static void Trigger(string message, GameObject a, GameObject b)
        {
            var ca = a.GetComponent<Collider>();
            var cb = b.GetComponent<Collider>();
            Deliver(message, a, cb);
            Deliver(message, b, ca);
        }
        static void Deliver(string message, GameObject target, Collider other)
        {
            var targets = new List<GameObject> { target };
            var body = target.GetComponentInParent<Rigidbody>();
            if (body != null && body.gameObject != target) targets.Add(body.gameObject);
            foreach (var go in targets)
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && go.IsLive) Runtime.Invoke(mb, message, other, true);
        }

        /// <summary>The app goes to the background for some seconds of real time, with no frame run, then comes back:
        /// Unity's OnApplicationPause(true), then OnApplicationPause(false), to every live script.</summary>
        public static void ApplicationPause(float seconds)
        {
            Runtime.SendToAll("OnApplicationPause", true);
            Time.AdvanceRealtime(seconds);
            Runtime.SendToAll("OnApplicationPause", false);
        }

        sealed class Scope : IDisposable
        {
            Action end;
            public Scope(Action end) { this.end = end; }
            public void Dispose() { end?.Invoke(); end = null; }
        }
    }
}
