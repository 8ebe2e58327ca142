// Stand-in for the Unity engine's input, time, screen and log (UnityEngine): what the host sets and
// the scripts read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Tab, Backslash, Space, A, D, R }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static List<Touch> touchList = new List<Touch>();
        internal static bool mouseHeld, mouseDown, mouseUp;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Only button 0, the left button, ever reports a press here. Unity also reports buttons 1
        /// and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        internal static Vector3 mousePosition;
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseDown = mouseUp = false;
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended);
            touchList = touchList.Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToList();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; private set; }
        internal static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds times timeScale, unlike Unity, where deltaTime is
        /// the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
        internal static float unscaledDeltaTime { get { return 0.02f; } }
        /// <summary>
        /// This follows timeScale and cannot be set, unlike Unity's settable fixedDeltaTime, which
        /// timeScale leaves unchanged.
        /// </summary>
        internal static float fixedDeltaTime { get { return deltaTime; } }

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            time = unscaledTime = 0;
            frameCount = 0;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
