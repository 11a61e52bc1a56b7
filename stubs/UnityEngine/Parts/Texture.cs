// Part of the Unity engine stand-in: UnityEngine.Texture, Texture2D and RenderTexture. Nothing is drawn:
// a Texture2D keeps its pixels, a RenderTexture whether it is created.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D() : this(0, 0) { }

        public Texture2D(int width, int height)
        {
            base.width = width;
            base.height = height;
            pixels = new Color[width * height];
        }

        public override int width { get => base.width; set => throw new NotSupportedException("Texture2D width is read-only"); }
        public override int height { get => base.height; set => throw new NotSupportedException("Texture2D height is read-only"); }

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

        public bool Create() => created = true;
        public bool IsCreated() => created;
        public void Release() { created = false; }
    }
}
