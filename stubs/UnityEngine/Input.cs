// Stand-in for Unity's Input, Touch, TouchPhase, KeyCode and Camera, driven by the start program and the tests.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27 // the Android back key
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static Touch[] sTouches = new Touch[0];
        static readonly bool[] sButtons = new bool[3];
        static readonly bool[] sButtonsUp = new bool[3];
        static readonly HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();

        // Screen point of the mouse (the start program sets it; screen == world here).
        public static Vector3 mousePosition;

        public static int touchCount => sTouches.Length;

        public static Touch GetTouch(int index) => sTouches[index];

        // The fingers on the screen from now on, until changed.
        public static void SetTouches(params Touch[] t) => sTouches = t ?? new Touch[0];

        public static bool GetMouseButton(int button) => sButtons[button];

        public static bool GetMouseButtonUp(int button) => sButtonsUp[button];

        // Releasing also makes GetMouseButtonUp true for the next Tick.
        public static void SetMouseButton(int b, bool down)
        {
            if (!down && sButtons[b]) sButtonsUp[b] = true;
            sButtons[b] = down;
        }

        public static bool GetKeyDown(KeyCode key) => sKeysDown.Contains(key);

        // The key counts as pressed during the next Tick only.
        public static void SetKeyDown(KeyCode k) => sKeysDown.Add(k);

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) sButtonsUp[i] = false;
            sKeysDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            for (int i = 0; i < 3; i++) sButtons[i] = false;
            sTouches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public class Camera : Behaviour
    {
        static readonly Camera sMain = new Camera();

        // Always there; the screen and the world share coordinates.
        public static Camera main => sMain;

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
