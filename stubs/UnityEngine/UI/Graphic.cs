// Part of the Unity engine stand-in (not Unity's code): uGUI's Graphic. Draws nothing; keeps its values.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform => GetComponent<RectTransform>();
    }
}
