// Stand-in for UnityEngine.Input: the mouse (button 0 as the touch) and keys, set by the host for one
// frame at a time, and the KeyCode names the scripts use.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape, C, H, I, L, M, N, O, P, R, S, T
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Vector3 position;
        private static bool held;
        private static bool down;
        private static bool up;

        public static Vector3 mousePosition { get { return position; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static void Press(Vector3 at)
        {
            position = at;
            held = true;
            down = true;
        }

        internal static void Lift()
        {
            if (held) up = true;
            held = false;
        }

        internal static void EndFrame()
        {
            down = false;
            up = false;
            keysDown.Clear();
        }
    }
}
