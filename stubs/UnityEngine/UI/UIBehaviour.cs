// Part of the Unity engine stand-in (not Unity's code): uGUI's UIBehaviour, the base of the UI components.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public bool IsDestroyed() => this == null;
    }
}
