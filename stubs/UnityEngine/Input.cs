// Stand-in for the Unity engine: input, set by the host (Press, Release, SetTouches, acceleration).
// A key's down and up edges show in the frame after the host's call. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, A, Space, LeftShift, UpArrow, DownArrow, RightArrow, LeftArrow }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Touch[] touches = new Touch[0];
        static bool cleared;

        /// <summary>
        /// Settable here so the host can feed values, whereas in Unity acceleration is read-only
        /// and comes from the device.
        /// </summary>
        public static Vector3 acceleration { get; set; }

        public static void Press(KeyCode key) { pressed.Add(key); }
        public static void Release(KeyCode key) { released.Add(key); }
        public static void SetTouches(params Touch[] current) { touches = current; }

        internal static void BeginFrame()
        {
            down = new HashSet<KeyCode>(pressed.Where(k => !held.Contains(k)));
            up = new HashSet<KeyCode>(released.Where(k => held.Contains(k) || down.Contains(k)));
            held.UnionWith(down);
            held.ExceptWith(up);
            pressed.Clear();
            released.Clear();
            cleared = false;
        }

        internal static void Reset()
        {
            held.Clear();
            pressed.Clear();
            released.Clear();
            down.Clear();
            up.Clear();
            touches = new Touch[0];
            acceleration = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) { return !cleared && held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return !cleared && down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !cleared && up.Contains(key); }

        /// <summary>
        /// Only Jump and Fire3 map to keys here, and any other name reads as not pressed, whereas
        /// Unity throws an ArgumentException for a button that is not set up.
        /// </summary>
        static KeyCode Button(string name) { return name == "Jump" ? KeyCode.Space : name == "Fire3" ? KeyCode.LeftShift : KeyCode.None; }
        public static bool GetButton(string buttonName) { return GetKey(Button(buttonName)); }
        public static bool GetButtonDown(string buttonName) { return GetKeyDown(Button(buttonName)); }

        public static float GetAxisRaw(string axisName)
        {
            if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
            if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
            return 0;
        }

        /// <summary>Keys, buttons and axes read as up and zero for the rest of this frame.</summary>
        public static void ResetInputAxes() { cleared = true; }

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }
}
