// Stand-in for Unity's Input: touches, mouse, keys and acceleration that the host or a test feeds in
// (SetTouches, SetMouse, PressKey, acceleration); per-frame "down" states last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    /// <summary>
    /// Only position and phase exist here; Unity's Touch also has fingerId, deltaPosition, tapCount
    /// and more.
    /// </summary>
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119, F1 = 282, Menu = 319, Mouse0 = 323, Mouse1 = 324 }

    public static class Input
    {
        static Touch[] s_Touches = new Touch[0];
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_NextDown = new HashSet<KeyCode>(), s_NextUp = new HashSet<KeyCode>();
        static readonly bool[] s_Mouse = new bool[3];
        static readonly bool[] s_MouseDown = new bool[3], s_MouseUp = new bool[3];
        static readonly bool[] s_NextMouseDown = new bool[3], s_NextMouseUp = new bool[3];

        /// <summary>
        /// Public setters here, so the host can place the mouse or tilt. In Unity these are
        /// read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }

        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }

        /// <summary>Host/test: the touches of the coming frames.</summary>
        public static void SetTouches(params Touch[] touches) { s_Touches = touches ?? new Touch[0]; }

        /// <summary>Host/test: moves the mouse and presses or releases a button.</summary>
        public static void SetMouse(Vector3 position, int button, bool pressed)
        {
            mousePosition = position;
            if (s_Mouse[button] == pressed) return;
            s_Mouse[button] = pressed;
            if (pressed) s_NextMouseDown[button] = true; else s_NextMouseUp[button] = true;
        }

        /// <summary>Host/test: presses or releases a key.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) { if (s_Held.Add(key)) s_NextDown.Add(key); }
            else if (s_Held.Remove(key)) s_NextUp.Add(key);
        }

        /// <summary>
        /// Unity also has GetKey, GetKeyUp, GetMouseButtonDown and GetMouseButtonUp; only these two
        /// readers exist here.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetMouseButton(int button) { return s_Mouse[button]; }

        internal static void BeginFrameEvents()
        {
            s_Down.Clear(); s_Down.UnionWith(s_NextDown); s_NextDown.Clear();
            s_Up.Clear(); s_Up.UnionWith(s_NextUp); s_NextUp.Clear();
            for (int i = 0; i < 3; i++)
            {
                s_MouseDown[i] = s_NextMouseDown[i]; s_NextMouseDown[i] = false;
                s_MouseUp[i] = s_NextMouseUp[i]; s_NextMouseUp[i] = false;
            }
        }

        internal static void EndFrame() { }

        internal static void Reset()
        {
            s_Touches = new Touch[0];
            s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); s_NextDown.Clear(); s_NextUp.Clear();
            for (int i = 0; i < 3; i++) s_Mouse[i] = s_MouseDown[i] = s_MouseUp[i] = s_NextMouseDown[i] = s_NextMouseUp[i] = false;
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
        }
    }
}
