// Part of the Unity engine stand-in (not Unity's code): uGUI's Image and RawImage. Draw nothing; keep their values.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }
}
