// Part of the Unity engine stand-in: UnityEngine.Sprite (art is a placeholder: it just names its texture).
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
    }
}
