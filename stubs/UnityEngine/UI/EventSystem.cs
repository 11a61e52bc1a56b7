// Part of the Unity engine stand-in (not Unity's code): uGUI's EventSystem, pointer data and handler interfaces.
// Input is delivered by the host calling the handlers.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        // The live, enabled event systems.
        public static EventSystem[] allEventSystems
        {
            get
            {
                var live = new List<EventSystem>();
                foreach (var e in FindObjectsOfType<EventSystem>())
                    if (e.isActiveAndEnabled) live.Add(e);
                return live.ToArray();
            }
        }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
