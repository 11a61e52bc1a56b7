// Part of the Unity engine stand-in (not Unity's code): automatic-layout IMGUI. Lays out and draws nothing;
// controls answer the host's queued input (IMGUIInput).
using System;

namespace UnityEngine
{
    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        public static void Space(float pixels) { }
        public static void Label(string text, params GUILayoutOption[] options) => IMGUIInput.Drawn(text);
        public static bool Button(string text, params GUILayoutOption[] options) => IMGUIInput.Pressed(text);
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => IMGUIInput.Pressed(text) ? !value : value;
        public static string TextField(string text, params GUILayoutOption[] options) => IMGUIInput.Field(text);
        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) => IMGUIInput.Field(text);
        /// <summary>
        /// Unlike Unity's, the option made here holds neither the width nor the expand flag, so it
        /// changes nothing.
        /// </summary>
        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption();
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }

        public class HorizontalScope : IDisposable
        {
            public HorizontalScope(params GUILayoutOption[] options) { }
            public void Dispose() { }
        }

        public class VerticalScope : IDisposable
        {
            public VerticalScope(params GUILayoutOption[] options) { }
            public void Dispose() { }
        }

        public class ScrollViewScope : IDisposable
        {
            public Vector2 scrollPosition { get; private set; }
            /// <summary>
            /// scrollPosition stays the value passed in, while in Unity it gives the position after
            /// this frame's scrolling.
            /// </summary>
            public ScrollViewScope(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { this.scrollPosition = scrollPosition; }
            public void Dispose() { }
        }
    }
}
