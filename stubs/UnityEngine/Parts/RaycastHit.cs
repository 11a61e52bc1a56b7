// Part of the Unity engine stand-in: UnityEngine.RaycastHit (the stand-in's casts hit nothing, so a hit is empty).
namespace UnityEngine
{
    public struct RaycastHit
    {
        Collider m_Collider;

        public Vector3 point { get; }
        public Collider collider => m_Collider;
        public Transform transform => m_Collider != null ? m_Collider.transform : null;
    }
}
