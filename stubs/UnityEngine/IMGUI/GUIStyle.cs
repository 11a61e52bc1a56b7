// Part of the Unity engine stand-in (not Unity's code): IMGUI styles and skin. Plain values; a copied style has its
// own state and offsets.
namespace UnityEngine
{
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public RectOffset margin = new RectOffset(0, 0, 0, 0);
        public RectOffset padding = new RectOffset(0, 0, 0, 0);
        public int fontSize;
        public bool stretchWidth = true;
        public bool wordWrap;

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            normal = new GUIStyleState { background = other.normal.background };
            margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
            padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
            fontSize = other.fontSize;
            stretchWidth = other.stretchWidth;
            wordWrap = other.wordWrap;
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUISkin
    {
        /// <summary>
        /// Every style starts with zero margins and padding and no background, unlike Unity's
        /// built-in skin, whose button and box styles bring their own.
        /// </summary>
        public GUIStyle box = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle label = new GUIStyle();
        public GUIStyle toggle = new GUIStyle();
    }

    public class RectOffset
    {
        public int left, right, top, bottom;

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
    }
}
