// Part of the Unity engine stand-in (not Unity's code): immediate-mode GUI. Draws nothing; controls answer the
// host's queued input (IMGUIInput).
namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin { get; } = new GUISkin();
        public static Color color { get; set; } = Color.white;

        public static bool Button(Rect position, string text) => IMGUIInput.Pressed(text);

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            IMGUIInput.Drawn(text);
            func(id);
            return clientRect;
        }
    }
}
