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
    public static class Commands
    {
        public const string Help =
            "press <object> <handler> [arg]   a button on <object> whose OnClick names <handler>\n" +
            "click <object>                  a pointer click on <object> (its IPointerClickHandler)\n" +
            "touch down|move|up <x> <y>     the screen touched at a point\n" +
            "gui <label>                     an IMGUI button or toggle pressed by its label\n" +
            "type <text>                     text typed into the next IMGUI text field\n" +
            "trigger <a> <b>                 two objects' colliders start to touch\n" +
            "frames <n> | wait <seconds>     frames run\n" +
            "quit";

        static readonly List<string> log = new List<string>();
        static readonly Dictionary<int, string> texts = new Dictionary<int, string>();
        static IReadOnlyList<string> gui = Array.Empty<string>();

        /// <summary>Collects the log from now on and forgets what was shown.</summary>
        public static void Attach()
        {
            log.Clear(); texts.Clear(); gui = Array.Empty<string>();
            Application.logMessageReceived -= OnLog;
            Application.logMessageReceived += OnLog;
        }
        static void OnLog(string message, string stack, LogType type) => log.Add(type == LogType.Log ? message : type + ": " + message);

        /// <summary>Runs one typed line, then a frame; returns the new log lines and the texts that changed.</summary>
        public static string Run(string line)
        {
            var w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            string rest = w.Length > 1 ? w[1] : "";
            var a = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (w[0])
                {
                    case "press": Press(a[0], a[1], a.Length > 2 ? a[2] : null); UnityHost.Frame(); break;
                    case "click": Click(a[0]); UnityHost.Frame(); break;
                    case "touch": Touch(a[0], new Vector3(F(a[1]), F(a[2]), 0f)); UnityHost.Frame(); break;
                    case "gui": UnityHost.PressGUI(rest); UnityHost.Frame(); break;
                    case "type": UnityHost.TypeGUI(rest); UnityHost.Frame(); break;
                    case "trigger": UnityHost.TriggerEnter(Need(a[0]), Need(a[1])); UnityHost.Frame(); break;
                    case "frames": UnityHost.RunFrames(int.Parse(a[0])); break;
                    case "wait": UnityHost.RunSeconds(F(a[0])); break;
                    default: return "unknown command; commands:\n" + Help + "\n";
                }
            }
            catch (Exception e) when (!(e is TargetInvocationException))
            {
                return "error: " + e.Message + "\n";
            }
            return Changes();
        }

        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static GameObject Need(string name) => Scene.Find(name) ?? throw new ArgumentException("no object named " + name);

        /// <summary>What a Button's OnClick does: the handler it names, on the object it names.</summary>
        public static void Press(string objectName, string handler, string arg = null)
        {
            var go = Need(objectName);
            if (!go.activeInHierarchy) throw new ArgumentException(objectName + " is not on screen");
            foreach (var mb in go.GetComponents<MonoBehaviour>())
                for (var t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != handler || m.GetParameters().Length != (arg == null ? 0 : 1)) continue;
                        object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                        try { m.Invoke(mb, args); }
                        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                        return;
                    }
            throw new ArgumentException(objectName + " has no handler " + handler);
        }

        /// <summary>What the EventSystem does when a pointer clicks an object.</summary>
        public static void Click(string objectName)
        {
            var go = Need(objectName);
            foreach (var h in go.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>())
                h.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
        }

        /// <summary>A touch, as the game's input reads it: OnTouchDown/Move/Up(Vector3) on the scripts that take it.</summary>
        public static void Touch(string phase, Vector3 point)
        {
            string name = phase == "down" ? "OnTouchDown" : phase == "move" ? "OnTouchMove" : phase == "up" ? "OnTouchUp" : throw new ArgumentException("down, move or up");
            foreach (var mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            {
                var m = mb.GetType().GetMethod(name, new[] { typeof(Vector3) });
                if (m == null || !mb.isActiveAndEnabled) continue;
                try { m.Invoke(mb, new object[] { point }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        /// <summary>The new log lines, the texts on screen that changed and the IMGUI texts if they changed.</summary>
        public static string Changes()
        {
            var sb = new StringBuilder();
            foreach (var l in log) sb.Append("log: ").AppendLine(l);
            log.Clear();
            foreach (var t in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
            {
                if (texts.TryGetValue(t.GetInstanceID(), out var old) && old == t.text) continue;
                texts[t.GetInstanceID()] = t.text;
                sb.Append("text ").Append(t.name).Append(": ").AppendLine(t.text);
            }
            if (!UnityHost.GUITexts.SequenceEqual(gui))
            {
                gui = UnityHost.GUITexts;
                if (gui.Count > 0) sb.Append("gui: ").AppendLine(string.Join(" | ", gui).Replace("\r", ""));
            }
            return sb.ToString();
        }
    }
}
