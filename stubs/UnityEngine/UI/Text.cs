// Part of the Unity engine stand-in (not Unity's code): uGUI's Text. Keeps its values; preferredWidth is an estimate.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public TextAnchor alignment = TextAnchor.UpperLeft;
        public HorizontalWrapMode horizontalOverflow = HorizontalWrapMode.Wrap;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize = 10;
        public bool supportRichText = true;

        // Nothing is laid out: half the font size per character.
        public float preferredWidth => (text ?? "").Length * fontSize * 0.5f;
    }
}
