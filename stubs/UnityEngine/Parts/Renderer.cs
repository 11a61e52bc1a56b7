// Part of the Unity engine stand-in: UnityEngine.Renderer, MeshRenderer and SkinnedMeshRenderer. Nothing is drawn.
// As in Unity, reading material(s) gives this renderer its own copy of each shared material, once; a renderer
// with no material gets a new Material on first read.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] shared = new Material[0];

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get => shared.Length > 0 ? shared[0] : null;
            set
            {
                var copy = shared.Length > 0 ? (Material[])shared.Clone() : new Material[1];
                copy[0] = value;
                shared = copy;
            }
        }

        public Material[] sharedMaterials { get => (Material[])shared.Clone(); set => shared = value == null ? new Material[0] : (Material[])value.Clone(); }

        public Material material
        {
            get
            {
                if (shared.Length == 0)
                    shared = new Material[1];
                if (!Owns(shared[0]))
                    sharedMaterial = Instance(shared[0]);
                return shared[0];
            }
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                var copy = (Material[])shared.Clone();
                for (int i = 0; i < copy.Length; i++)
                    if (!Owns(copy[i]))
                        copy[i] = Instance(copy[i]);
                shared = copy;
                return (Material[])copy.Clone();
            }
            set => sharedMaterials = value;
        }

        bool Owns(Material m) => m != null && ReferenceEquals(m.instanceOf, this);

        Material Instance(Material source)
        {
            var m = source == null ? new Material() : new Material(source) { name = source.name + " (Instance)" };
            m.instanceOf = this;
            return m;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}
