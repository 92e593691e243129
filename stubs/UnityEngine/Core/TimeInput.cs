// Stand-in for UnityEngine.Time, Input (touches and keys injected by the host), Touch, TouchPhase, KeyCode and Screen (a fixed 1080x1920 portrait phone).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Advances only with simulated frames, not with wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            // There is no timeScale, so deltaTime always equals the unscaled step.
            deltaTime = step;
            time += deltaTime;
        }

        internal static void ResetClock()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0;
            frameCount = 0;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly List<KeyCode> s_queuedKeys = new List<KeyCode>();
        static readonly List<Touch> s_queuedTouches = new List<Touch>();
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_held = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
        static Touch[] s_touches = new Touch[0];
        static Vector2 s_lastTouch;

        public static Touch[] touches => (Touch[])s_touches.Clone();
        public static int touchCount => s_touches.Length;

        public static bool GetKey(KeyCode key) => s_held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);

        internal static void QueueKey(KeyCode key) => s_queuedKeys.Add(key);

        internal static void QueueTouch(Vector2 pos, TouchPhase phase)
        {
            Vector2 delta = phase == TouchPhase.Began ? Vector2.zero : pos - s_lastTouch;
            s_lastTouch = pos;
            // Every touch uses finger 0 with a tap count of 1, so only one finger can be
            // simulated.
            s_queuedTouches.Add(new Touch { fingerId = 0, position = pos, rawPosition = pos, deltaPosition = delta, phase = phase, tapCount = 1, deltaTime = EngineHost.FrameStep });
        }

        internal static void BeginFrame()
        {
            s_up.Clear();
            s_up.UnionWith(s_held);
            s_held.Clear();
            s_down.Clear();
            // A queued key is held for one frame only and reports GetKeyUp on the next frame. In
            // Unity a key stays held until it is released.
            foreach (KeyCode k in s_queuedKeys) { s_down.Add(k); s_held.Add(k); }
            s_up.ExceptWith(s_held);
            s_queuedKeys.Clear();
            s_touches = s_queuedTouches.ToArray();
            s_queuedTouches.Clear();
        }

        internal static void EndFrame()
        {
            s_down.Clear();
            s_touches = new Touch[0];
        }

        internal static void ResetState()
        {
            s_queuedKeys.Clear(); s_queuedTouches.Clear();
            s_down.Clear(); s_held.Clear(); s_up.Clear();
            s_touches = new Touch[0];
        }
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 440f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        // printed as it is set (-1: never sleep)
        private static int _sleepTimeout = SleepTimeout.SystemSetting;
        public static int sleepTimeout
        {
            get => _sleepTimeout;
            set => System.Console.WriteLine("[Screen] sleep timeout " + (_sleepTimeout = value));
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2,
    }
}
