// The start's input: typed lines delivered as Unity's input would, and what changed printed after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Turns one typed line into a call on the scene's objects or on UnityHost, then reports only
    /// what differs from the last report. The three static fields below keep that last report
    /// between calls, and Attach starts log collection and resets them.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Shown after an unknown command and, by Program, once at start; the columns are aligned
        /// by hand with spaces.
        /// </summary>
        public const string Help =
            "press <object> <handler> [arg]   a button on <object> whose OnClick names <handler>\n" +
            "click <object> [n]              a pointer click on <object> (the n-th of that name; its IPointerClickHandler)\n" +
            "touch down|move|up <x> <y>     the screen touched at a point\n" +
            "gui <label>                     an IMGUI button or toggle pressed by its label\n" +
            "type <text>                     text typed into the next IMGUI text field\n" +
            "trigger <a> <b>                 two objects' colliders start to touch\n" +
            "frames <n> | wait <seconds>     frames run\n" +
            "pause <seconds>                 the app goes to the background for that long, then comes back\n" +
            "ads none | ads ready            no ad is ready from now on / ads are ready again\n" +
            "quit";

        /// <summary>
        /// Unity log lines received since the last Changes call, which empties it.
        /// </summary>
        static readonly List<string> log = new List<string>();
        /// <summary>
        /// The last reported text of each UI Text, keyed by instance ID, so Changes prints a text
        /// only when it is new or different.
        /// </summary>
        static readonly Dictionary<int, string> texts = new Dictionary<int, string>();
        static IReadOnlyList<string> gui = Array.Empty<string>();

        /// <summary>Collects the log from now on and forgets what was shown.</summary>
        public static void Attach()
        {
            // With all three reset, the first Changes afterwards reports every shown Text and any
            // non-empty IMGUI texts as new.
            log.Clear(); texts.Clear(); gui = Array.Empty<string>();
            // Removing first keeps a repeated Attach from subscribing OnLog twice, which would
            // record every message twice; removing an unsubscribed handler does nothing.
            Application.logMessageReceived -= OnLog;
            Application.logMessageReceived += OnLog;
        }
        /// <summary>
        /// Plain Log messages are kept bare, and every other type gets its name as a prefix, e.g.
        /// "Warning: ..."; the stack trace is dropped.
        /// </summary>
        static void OnLog(string message, string stack, LogType type) => log.Add(type == LogType.Log ? message : type + ": " + message);

        /// <summary>Runs one typed line, then a frame; returns the new log lines and the texts that changed.</summary>
        public static string Run(string line)
        {
            // Splits off the command word at the first space, e.g. "gui Start Game" gives "gui"
            // and "Start Game", so gui and type receive text that may hold spaces.
            var w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            // A blank line runs nothing, not even a frame, and reports nothing.
            if (w.Length == 0) return "";
            string rest = w.Length > 1 ? w[1] : "";
            // Positional arguments; a missing one throws IndexOutOfRangeException, which the catch
            // below reports.
            var a = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (w[0])
                {
                    // Each action is followed by one frame, so what it set in motion runs before
                    // the changes are read.
                    case "press": Press(a[0], a[1], a.Length > 2 ? a[2] : null); UnityHost.Frame(); break;
                    case "click": Click(a[0], a.Length > 1 ? int.Parse(a[1]) : 1); UnityHost.Frame(); break;
                    case "touch": Touch(a[0], new Vector3(F(a[1]), F(a[2]), 0f)); UnityHost.Frame(); break;
                    case "gui": UnityHost.PressGUI(rest); UnityHost.Frame(); break;
                    case "type": UnityHost.TypeGUI(rest); UnityHost.Frame(); break;
                    case "trigger": UnityHost.TriggerEnter(Need(a[0]), Need(a[1])); UnityHost.Frame(); break;
                    // frames and wait run their own frames and add none.
                    case "frames": UnityHost.RunFrames(int.Parse(a[0])); break;
                    case "wait": UnityHost.RunSeconds(F(a[0])); break;
                    // The echoed seconds are the argument as typed, not the parsed value.
                    case "pause": UnityHost.ApplicationPause(F(a[0])); UnityHost.Frame(); return "the app was in the background " + a[0] + " s\n" + Changes();
                    // "ready" gives true and "none" gives false; any other word throws inside the
                    // expression before AdsReady is assigned.
                    case "ads": MaxSdk.AdsReady = a[0] == "ready" || (a[0] == "none" ? false : throw new ArgumentException("none or ready")); UnityHost.Frame(); return (MaxSdk.AdsReady ? "ads are ready\n" : "no ad is ready\n") + Changes();
                    // No frame runs for an unknown command.
                    default: return "unknown command; commands:\n" + Help + "\n";
                }
            }
            catch (Exception e) when (!(e is TargetInvocationException))
            {
                // TargetInvocationException is excluded by the filter and passes up to the caller.
                // Because the frame call comes after the action, a failing command runs no frame,
                // and its log lines stay queued for the next report.
                return "error: " + e.Message + "\n";
            }
            return Changes();
        }

        /// <summary>
        /// With the invariant culture, "0.5" parses the same whatever the machine's locale.
        /// </summary>
        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>
        /// A null from Scene.Find becomes an error naming the object, which Run prints.
        /// </summary>
        static GameObject Need(string name) => Scene.Find(name) ?? throw new ArgumentException("no object named " + name);

        /// <summary>The n-th object of that name that is on screen.</summary>
        static GameObject OnScreen(string name, int nth = 1)
        {
            // nth counts from 1, so nth 2 skips the first match; an nth of 0 or less skips nothing
            // and gives the first match.
            var go = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Skip(nth - 1).FirstOrDefault();
            if (go != null) return go.gameObject;
            // If Scene.Find does not know the name either, this throws "no object named";
            // otherwise the object exists but is not found here.
            Need(name);
            throw new ArgumentException(nth > 1 ? "no " + nth + ". " + name + " on screen" : name + " is not on screen");
        }

        /// <summary>What a Button's OnClick does: the public handler it names, on the UI object on screen it names.</summary>
        public static void Press(string objectName, string handler, string arg = null)
        {
            // Only the first match on screen is pressed.
            var go = OnScreen(objectName);
            if (go.GetComponent<RectTransform>() == null) throw new ArgumentException(objectName + " is not a UI object");
            // Climbs each script's type chain up to, but not including, MonoBehaviour, looking
            // only at public instance methods declared at each level. An inherited handler is
            // therefore found at the class that declares it, and MonoBehaviour's own members are
            // never matched.
            foreach (var mb in go.GetComponents<MonoBehaviour>())
                for (var t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        // The parameter count must match: none without an argument, exactly one
                        // with it.
                        if (m.Name != handler || m.GetParameters().Length != (arg == null ? 0 : 1)) continue;
                        // Converts the typed text to the parameter's type, e.g. "3" to an int; a
                        // failed conversion throws and is reported by Run.
                        object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                        // An exception inside the handler is logged instead of failing the
                        // command, so the frame still runs and the exception shows as a log line.
                        try { m.Invoke(mb, args); }
                        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                        // Only the first matching method is called.
                        return;
                    }
            throw new ArgumentException(objectName + " has no public handler " + handler + (arg == null ? "" : " that takes one value"));
        }

        /// <summary>What the EventSystem does when a pointer clicks an object.</summary>
        public static void Click(string objectName, int nth = 1)
        {
            var go = OnScreen(objectName, nth);
            // Every click handler on the object itself, not on its children, gets a click whose
            // PointerEventData has no EventSystem. Exceptions here reach Run uncaught by this
            // method.
            foreach (var h in go.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>())
                h.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
        }

        /// <summary>A touch, as the game's input reads it: OnTouchDown/Move/Up(Vector3) on the scripts that take it.</summary>
        public static void Touch(string phase, Vector3 point)
        {
            // Any other phase throws before a single script is called.
            string name = phase == "down" ? "OnTouchDown" : phase == "move" ? "OnTouchMove" : phase == "up" ? "OnTouchUp" : throw new ArgumentException("down, move or up");
            foreach (var mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            {
                // Scripts without a method of this name that takes one Vector3 are skipped.
                var m = mb.GetType().GetMethod(name, new[] { typeof(Vector3) });
                if (m == null || !mb.isActiveAndEnabled) continue;
                // Each call is isolated: a throwing script is logged, and the rest still receive
                // the touch.
                try { m.Invoke(mb, new object[] { point }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        /// <summary>The new log lines, the texts on screen that changed and the IMGUI texts if they changed.</summary>
        public static string Changes()
        {
            var sb = new StringBuilder();
            // Drains the collected log into the report.
            foreach (var l in log) sb.Append("log: ").AppendLine(l);
            log.Clear();
            var shown = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>();
            // Forgets Texts that are no longer found, so one that reappears is reported again;
            // ToList copies the keys before the dictionary is changed.
            foreach (var id in texts.Keys.Except(shown.Select(t => t.GetInstanceID())).ToList()) texts.Remove(id);
            foreach (var t in shown)
            {
                // A Text "Score" going from "0" to "10" prints "text Score: 10" once, then nothing
                // more until it changes again.
                if (texts.TryGetValue(t.GetInstanceID(), out var old) && old == t.text) continue;
                texts[t.GetInstanceID()] = t.text;
                sb.Append("text ").Append(t.name).Append(": ").AppendLine(t.text);
            }
            // Compared element by element; a change to an empty list is stored but prints nothing.
            if (!UnityHost.GUITexts.SequenceEqual(gui))
            {
                gui = UnityHost.GUITexts;
                if (gui.Count > 0) sb.Append("gui: ").AppendLine(string.Join(" | ", gui).Replace("\r", ""));
            }
            return sb.ToString();
        }
    }
}
