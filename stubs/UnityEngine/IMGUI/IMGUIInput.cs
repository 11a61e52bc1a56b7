// Part of the Unity engine stand-in (the stand-in's own, not Unity's): the host's input to the IMGUI controls.
// Presses and typed texts are queued by the host and used by the controls drawn in the next OnGUI pass.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class IMGUIInput
    {
        static readonly List<string> drawn = new List<string>();
        static readonly List<string> presses = new List<string>();
        static readonly Queue<string> typed = new Queue<string>();

        internal static IReadOnlyList<string> DrawnTexts => drawn;

        internal static void BeginFrame() => drawn.Clear();

        internal static void EndFrame()
        {
            presses.Clear();
            typed.Clear();
        }

        internal static void Press(string label) => presses.Add(label);
        internal static void Type(string text) => typed.Enqueue(text);

        // A drawn button or toggle: true once if a press for its label is queued.
        internal static bool Pressed(string label)
        {
            drawn.Add(label);
            return presses.Remove(label);
        }

        internal static void Drawn(string text) => drawn.Add(text ?? "");

        // A drawn text field: the next typed text replaces its value.
        internal static string Field(string value)
        {
            drawn.Add(value ?? "");
            return typed.Count > 0 ? typed.Dequeue() : value;
        }
    }
}
