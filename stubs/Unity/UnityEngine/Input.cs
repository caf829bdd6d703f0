// Stand-in for UnityEngine.Input (Unity engine). Settable by the player and tests (not Unity API): mousePosition,
// SetMouseButton, SetKey, SetTouches. A press or release counts as "Down"/"Up" during the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<int> s_Held = new HashSet<int>(), s_Down = new HashSet<int>(), s_Up = new HashSet<int>();
        static Touch[] s_Touches = new Touch[0];

        const int MouseBase = 1000;

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button) { return s_Held.Contains(MouseBase + button); }
        public static bool GetMouseButtonDown(int button) { return s_Down.Contains(MouseBase + button); }
        public static bool GetMouseButtonUp(int button) { return s_Up.Contains(MouseBase + button); }
        public static bool GetKey(KeyCode key) { return s_Held.Contains((int)key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains((int)key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains((int)key); }

        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }

        public static void SetMouseButton(int button, bool pressed) { Set(MouseBase + button, pressed); }
        public static void SetKey(KeyCode key, bool pressed) { Set((int)key, pressed); }
        public static void SetTouches(params Touch[] touches) { s_Touches = touches ?? new Touch[0]; }

        static void Set(int code, bool pressed)
        {
            if (pressed ? s_Held.Add(code) : s_Held.Remove(code)) (pressed ? s_Down : s_Up).Add(code);
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            s_Held.Clear();
            s_Touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
