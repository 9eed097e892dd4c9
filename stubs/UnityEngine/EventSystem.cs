// Stand-in for Unity's EventSystem (UnityEngine.EventSystems): whether the pointer is over a UI element.
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        // Never null; Engine.Reset puts in a fresh one.
        public static EventSystem current = new EventSystem();

        // Set by the start program or a test: the finger is on a UI element.
        public bool pointerOverUI;

        public bool IsPointerOverGameObject() => pointerOverUI;

        public bool IsPointerOverGameObject(int pointerId) => pointerOverUI;
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerDown = 2,
        PointerUp = 3
    }

    // Stand-in for Unity's EventTrigger: the handlers the scene hooks to a finger going down on the object and lifting.
    public class EventTrigger : MonoBehaviour
    {
        [System.Serializable]
        public class Entry
        {
            public EventTriggerType eventID;
            public Events.UnityEvent callback = new Events.UnityEvent();
        }

        public System.Collections.Generic.List<Entry> triggers = new System.Collections.Generic.List<Entry>();
    }
}
