// Stand-in for the engine's input (no device: driven by Player.Click/KeyUp/GuiEvent for one frame), Event and KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Input
    {
        static readonly bool[] down = new bool[3], held = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        internal static void BeginFrame(Vector3? click, bool releaseMouse, List<KeyCode> keyUps)
        {
            for (int i = 0; i < 3; i++) { down[i] = false; up[i] = false; }
            if (releaseMouse) { up[0] = true; held[0] = false; }
            if (click.HasValue)
            {
                mousePosition = click.Value;
                down[0] = true;
                held[0] = true;
            }
            if (click == null && !releaseMouse) held[0] = false;
            keysUp.Clear();
            foreach (KeyCode k in keyUps) keysUp.Add(k);
        }

        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && down[button]; }
        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && held[button]; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && up[button]; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyUp(string name) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKey(string name) { return false; }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }
        public static int touchCount { get { return 0; } }
        public static bool anyKey { get { return held[0]; } }
        public static bool anyKeyDown { get { return down[0]; } }
        public static Vector3 acceleration { get { return new Vector3(0f, 0f, 0f); } }
        public static bool multiTouchEnabled { get; set; }
    }

    public enum EventType
    {
        MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6,
        Repaint = 7, Layout = 8, DragUpdated = 9, DragPerform = 10, Ignore = 11, Used = 12
    }

    public sealed class Event
    {
        public static Event current { get; set; }

        public EventType type { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 mousePosition { get; set; }
        public KeyCode keyCode { get; set; }
        public int button { get; set; }
        public char character { get; set; }
        public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag || type == EventType.MouseMove; } }
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }

        public Event() { }
        public Event(Event other) { type = other.type; delta = other.delta; mousePosition = other.mousePosition; keyCode = other.keyCode; button = other.button; }

        public void Use() { type = EventType.Used; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }
}
