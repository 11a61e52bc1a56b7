// Part of the Unity engine stand-in (not Unity's code): Font (an asset holding nothing) and the text enums.
namespace UnityEngine
{
    public class Font : Object { }

    public enum TextAnchor { UpperLeft, MiddleLeft, MiddleRight }

    public enum HorizontalWrapMode { Wrap, Overflow }
}
