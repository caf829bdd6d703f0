// Stand-in for UnityEngine.Input (Unity engine). Settable by the player and tests (not Unity API): mousePosition,
// SetKey. A press or release counts as "Down"/"Up" during the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<int> s_Held = new HashSet<int>(), s_Down = new HashSet<int>(), s_Up = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains((int)key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains((int)key); }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed ? s_Held.Add((int)key) : s_Held.Remove((int)key)) (pressed ? s_Down : s_Up).Add((int)key);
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
            mousePosition = Vector3.zero;
        }
    }
}
