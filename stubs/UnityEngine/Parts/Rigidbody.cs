// Part of the Unity engine stand-in: UnityEngine.Rigidbody. Nothing is simulated: it keeps the forces and
// torques given to it (their sums, and the last mode) so the caller's pushes can be read back.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }

        /// <summary>Stand-in only: the sum of every force given with AddForce.</summary>
        public Vector3 addedForce { get; private set; }
        /// <summary>Stand-in only: the sum of every torque given with AddTorque.</summary>
        public Vector3 addedTorque { get; private set; }
        /// <summary>Stand-in only: the mode of the last AddForce or AddTorque.</summary>
        public ForceMode lastForceMode { get; private set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            addedForce += force;
            lastForceMode = mode;
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            addedTorque += torque;
            lastForceMode = mode;
        }
    }
}
