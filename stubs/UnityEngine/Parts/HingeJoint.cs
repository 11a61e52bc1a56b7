// Part of the Unity engine stand-in: UnityEngine.Joint, HingeJoint and JointSpring (plain: they keep their settings).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct JointSpring
    {
        public float spring;
    }

    public class Joint : Component
    {
    }

    public class HingeJoint : Joint
    {
        public bool useSpring { get; set; }
        public JointSpring spring { get; set; }
    }
}
