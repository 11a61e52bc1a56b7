// Part of the Unity engine stand-in: UnityEngine.Joint and HingeJoint (plain: it keeps its setting).
namespace UnityEngine
{
    public class Joint : Component
    {
    }

    public class HingeJoint : Joint
    {
        public bool useSpring { get; set; }
    }
}
