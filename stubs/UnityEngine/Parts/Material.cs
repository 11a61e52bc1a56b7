// Part of the Unity engine stand-in: UnityEngine.Material. Nothing is drawn: it keeps the values set on it
// (color is the "_Color" property, mainTexture the "_MainTex" one).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        // Replaced, never changed in place, so a copy made by Instantiate keeps its own values.
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        // The renderer that made this material as its own instance (see Renderer.material).
        internal Renderer instanceOf;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            floats = source.floats;
            colors = source.colors;
            textures = source.textures;
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public void SetFloat(string name, float value) => floats = With(floats, name, value);
        public void SetColor(string name, Color value) => colors = With(colors, name, value);
        /// <summary>Unset: white for "_Color" (the shaders' default), clear for any other name.</summary>
        public Color GetColor(string name) => colors.TryGetValue(name, out Color value) ? value : name == "_Color" ? Color.white : Color.clear;
        public void SetTexture(string name, Texture value) => textures = With(textures, name, value);
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture value) ? value : null;

        static Dictionary<string, T> With<T>(Dictionary<string, T> values, string name, T value) =>
            new Dictionary<string, T>(values) { [name] = value };
    }
}
