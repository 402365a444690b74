// Stand-in for the Unity engine: Input, fed by the host (PressKey, SetMouse) or a test (SetTouches); a press at frame F counts during frame F+1.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        // Frame in which each key was pressed (pressed at F: down during F+1, held until released).
        static readonly Dictionary<KeyCode, int> pressedAt = new Dictionary<KeyCode, int>();
        // Left, right and middle button: held, and the frame it last went down or up.
        static readonly bool[] mouseDown = new bool[3];
        static readonly int[] mouseChangedAt = { int.MinValue, int.MinValue, int.MinValue };
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }

        /// <summary>Host: presses a key for one frame (down during the next frame).</summary>
        public static void PressKey(KeyCode k) => pressedAt[k] = Time.frameCount;

        /// <summary>Host or test: moves the mouse and sets whether a button (0 left, 1 right, 2 middle) is held.</summary>
        public static void SetMouse(Vector3 pos, bool down, int button = 0)
        {
            mousePosition = pos;
            if (down != mouseDown[button]) { mouseDown[button] = down; mouseChangedAt[button] = Time.frameCount; }
        }

        static bool InNextFrame(int at) => Time.frameCount == at + 1;

        public static bool GetKeyDown(KeyCode k) => pressedAt.TryGetValue(k, out int at) && InNextFrame(at);
        public static bool GetKeyUp(KeyCode k) => pressedAt.TryGetValue(k, out int at) && Time.frameCount == at + 2;
        public static bool GetKey(KeyCode k) => GetKeyDown(k);

        public static bool GetMouseButtonDown(int button) => mouseDown[button] && InNextFrame(mouseChangedAt[button]);
        public static bool GetMouseButtonUp(int button) => !mouseDown[button] && InNextFrame(mouseChangedAt[button]);
        public static bool GetMouseButton(int button) => mouseDown[button];

        /// <summary>Test: the touches on the screen from now on (none by default, as on a desktop player).</summary>
        public static void SetTouches(params Touch[] now) => touches = now;

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => index >= 0 && index < touches.Length ? touches[index] : throw new ArgumentException("Index out of bounds.");

        /// <summary>Forgets every press (for in-process tests).</summary>
        public static void Reset() { pressedAt.Clear(); for (int b = 0; b < 3; b++) { mouseDown[b] = false; mouseChangedAt[b] = int.MinValue; } mousePosition = Vector3.zero; touches = new Touch[0]; }
    }
}
