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
