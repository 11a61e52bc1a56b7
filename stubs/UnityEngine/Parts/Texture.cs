// Part of the Unity engine stand-in: UnityEngine.Texture, Texture2D and RenderTexture. Nothing is drawn:
// a Texture2D keeps its pixels; a RenderTexture is never created.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>Pixels row by row from the bottom left, as in Unity.</summary>
        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != pixels.Length)
                throw new ArgumentException("SetPixels: the array must hold width * height colours");
            pixels = (Color[])colors.Clone();
        }

        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        bool created;

        public bool IsCreated() => created;
        public void Release() { created = false; }
    }
}
