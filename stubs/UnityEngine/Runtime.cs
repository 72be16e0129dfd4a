// Stand-in for the Unity engine: Time, Input, Application, Screen and Debug.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum KeyCode
    {
        None, Return, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        LeftShift, RightShift, LeftControl, RightControl, Comma, Period, Slash
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressing = new HashSet<KeyCode>(), releasing = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyCode k in pressing) if (held.Add(k)) down.Add(k);
            foreach (KeyCode k in releasing) if (held.Remove(k)) up.Add(k);
            pressing.Clear();
            releasing.Clear();
        }
        internal static void Clear()
        {
            pressing.Clear(); releasing.Clear(); held.Clear(); down.Clear(); up.Clear();
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static bool runInBackground { get; set; }
        public static void LoadLevel(string name) { Engine.levelToLoad = name; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        /// <summary>
        /// The size changes at once and fullscreen is ignored here, while Unity applies the switch
        /// at the end of the frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Draws nothing here, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
