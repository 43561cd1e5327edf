// Stand-in for Unity's legacy Input (engine), fed by the host through InputFeed: called members only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Keys and mouse buttons as the host set them. "Down"/"Up" hold for the next Step only.
    /// Axes: "Horizontal" (D/A, arrows) and "Vertical" (W/S, arrows) are -1..1, "Mouse X"/"Mouse Y"
    /// are InputFeed.MouseDelta times 0.1 (Unity's default sensitivity).
    /// There is no touch screen.
    /// </summary>
    public static class Input
    {
        public static bool GetKey(KeyCode key) => InputFeed.Held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => InputFeed.Pressed.Contains(key);

        public static bool GetKeyUp(KeyCode key) => InputFeed.Released.Contains(key);

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        /// <summary>A locked cursor stays in the middle of the screen.</summary>
        public static Vector3 mousePosition => Cursor.lockState == CursorLockMode.Locked ? new Vector3(Screen.width / 2f, Screen.height / 2f, 0f)
            : new Vector3(InputFeed.MousePosition.x, InputFeed.MousePosition.y, 0f);

        public static Vector2 mouseScrollDelta => InputFeed.ScrollDelta;

        public static int touchCount => 0;

        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");

        public static float GetAxis(string axisName) => GetAxisRaw(axisName);

        public static float GetAxisRaw(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return Pair(KeyCode.D, KeyCode.RightArrow) - Pair(KeyCode.A, KeyCode.LeftArrow);
                case "Vertical": return Pair(KeyCode.W, KeyCode.UpArrow) - Pair(KeyCode.S, KeyCode.DownArrow);
                case "Mouse X": return InputFeed.MouseDelta.x * 0.1f;
                case "Mouse Y": return InputFeed.MouseDelta.y * 0.1f;
                default: return 0f;
            }
        }

        private static float Pair(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1f : 0f;
    }

    /// <summary>The host's side of the input devices; what it sets is read during the next Step.</summary>
    public static class InputFeed
    {
        internal static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> Released = new HashSet<KeyCode>();

        /// <summary>Mouse position in screen pixels.</summary>
        public static Vector2 MousePosition { get; set; }

        /// <summary>Mouse movement in pixels for the next frame.</summary>
        public static Vector2 MouseDelta { get; set; }

        /// <summary>Scroll wheel movement for the next frame.</summary>
        public static Vector2 ScrollDelta { get; set; }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down && Held.Add(key)) Pressed.Add(key);
            if (!down && Held.Remove(key)) Released.Add(key);
        }

        public static void SetMouseButton(int button, bool down) => SetKey(KeyCode.Mouse0 + button, down);

        internal static void EndFrame()
        {
            Pressed.Clear();
            Released.Clear();
            MouseDelta = Vector2.zero;
            ScrollDelta = Vector2.zero;
        }

        internal static void Reset()
        {
            EndFrame();
            Held.Clear();
            MousePosition = Vector2.zero;
        }
    }
}
