// Part of the Unity engine stand-in (not Unity's code): Font (an asset holding nothing) and the text enums.
namespace UnityEngine
{
    public class Font : Object { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public enum HorizontalWrapMode { Wrap, Overflow }
}
