// Stand-in for the Unity engine: Input (state set by the host), KeyCode, Touch, Screen, Application, Debug, Random.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    // The host sets the state between frames (SetKey, SetMouseButton, mousePosition, mouseScrollDelta, SetTouches); EngineLoop.RunFrame
    // turns it into per-frame transitions, so GetKeyDown/GetKeyUp are true only in the first frame after a change.
    public static class Input
    {
        static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Prev = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }
        static Touch[] s_Touches = new Touch[0];
        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch GetTouch(int index) { if (index < 0 || index >= s_Touches.Length) throw new ArgumentException("Index out of bounds."); return s_Touches[index]; }
        public static void SetTouches(params Touch[] touches) { s_Touches = touches; }
        public static void SetKey(KeyCode key, bool down) { if (down) s_Held.Add(key); else s_Held.Remove(key); }
        public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }
        internal static void BeginFrame()
        {
            s_Down = new HashSet<KeyCode>(s_Held); s_Down.ExceptWith(s_Prev);
            s_Up = new HashSet<KeyCode>(s_Prev); s_Up.ExceptWith(s_Held);
            s_Prev = new HashSet<KeyCode>(s_Held);
        }
        public static bool GetKey(KeyCode key) { return s_Prev.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        static string s_PersistentDataPath;
        public static string persistentDataPath
        {
            get { return s_PersistentDataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "save"); }
            set { s_PersistentDataPath = value; }
        }
        public static string dataPath { get { return Directory.GetCurrentDirectory(); } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static bool isEditor { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool isQuitting { get; internal set; }
        public static int exitCode { get; private set; }
        public static void Quit() { Quit(0); }
        public static void Quit(int code) { exitCode = code; EngineLoop.Quit(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public static class Random
    {
        static System.Random s_Rng = new System.Random();
        public static void InitState(int seed) { s_Rng = new System.Random(seed); }
        public static int Range(int min, int max) { return min < max ? s_Rng.Next(min, max) : max < min ? s_Rng.Next(max + 1, min + 1) : min; }
        public static float Range(float min, float max) { return min + (max - min) * value; }
        public static float value { get { return (float)(s_Rng.Next(0, 16777217) / 16777216.0); } }
        public static Vector2 insideUnitCircle { get { Vector2 v; do v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; } }
    }
}
