// Part of the Unity engine stand-in (not Unity's code): uGUI's Image. Draws nothing; keeps its values.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
    }
}
