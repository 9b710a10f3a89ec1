/* Part of the stand-in for the Unity engine: Time (advanced by Host.Frame, timeScale, fixed steps),
   Input and Screen (state set by the host). */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Time
    {
        internal static double s_Time, s_Unscaled, s_FixedTime, s_FixedAccumulator;
        static float s_DeltaTime, s_UnscaledDelta, s_TimeScale = 1;
        static bool s_InFixed;
        static int s_FrameCount;

        public static float time => (float)(s_InFixed ? s_FixedTime : s_Time);
        public static float deltaTime => s_InFixed ? fixedDeltaTime : s_DeltaTime;
        public static float unscaledTime => (float)s_Unscaled;
        public static float unscaledDeltaTime => s_UnscaledDelta;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get => s_TimeScale; set => s_TimeScale = Math.Max(0, value); }
        public static int frameCount => s_FrameCount;

        internal static void Advance(float frameTime)
        {
            s_FrameCount++;
            s_UnscaledDelta = frameTime;
            s_DeltaTime = frameTime * s_TimeScale;
            s_Unscaled += frameTime;
            s_Time += s_DeltaTime;
            s_FixedAccumulator += s_DeltaTime;
        }
        internal static void BeginFixed() => s_InFixed = true;
        internal static bool NextFixedStep()
        {
            if (s_FixedAccumulator + 1e-6 < fixedDeltaTime) return false;
            s_FixedAccumulator -= fixedDeltaTime;
            s_FixedTime += fixedDeltaTime;
            return true;
        }
        internal static void EndFixed() => s_InFixed = false;
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only a few key codes are declared here, while Unity's KeyCode has many more members.
        /// </summary>
        None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Home = 278, Menu = 319, Mouse0 = 323
    }

    public class Input
    {
        internal static Vector3 s_MousePosition, s_Acceleration;
        internal static Touch[] s_Touches = new Touch[0];
        internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition => s_MousePosition;
        public static Vector3 acceleration => s_Acceleration;
        public static int touchCount => s_Touches.Length;
        public static Touch GetTouch(int index) => s_Touches[index];
        /// <summary>
        /// Setting this changes nothing here, because touchCount always reports every touch the
        /// host delivers; in Unity, turning it off limits input to a single touch.
        /// </summary>
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);

        internal static void EndFrame() => s_KeysDown.Clear();
    }

    public sealed class Screen
    {
        internal static int s_Width = 640, s_Height = 1136;

        public static int width => s_Width;
        public static int height => s_Height;
    }
}
