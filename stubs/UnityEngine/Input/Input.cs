// Stand-in for UnityEngine.Input (Unity engine replacement): there is no input device here, so every axis is 0, no
// key is held or pressed, the accelerometer reads zero and the gyroscope's attitude is the identity. The host's touch
// (StandIn.Touchscreen) is the only pointer: the mouse stands where it last touched, and one touch is down while it presses.
using System;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space = 32, Comma = 44, Period = 46,
        Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55,
        A = 97, D = 100, E = 101, G = 103, N = 110, P = 112, Q = 113, S = 115, W = 119,
        LeftShift = 304, LeftAlt = 308,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
    }

    public class Gyroscope
    {
        internal Gyroscope() { }
        public bool enabled { get; set; }
        public Quaternion attitude { get { return Quaternion.identity; } }
    }

    public static class Input
    {
        static readonly Gyroscope gyroscope = new Gyroscope();

        public static float GetAxis(string axisName) { return 0f; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }

        public static Vector3 mousePosition { get { return StandIn.Touchscreen.Position; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static Gyroscope gyro { get { return gyroscope; } }

        public static int touchCount { get { return StandIn.Touchscreen.Down ? 1 : 0; } }
        public static Touch GetTouch(int index)
        {
            if (index != 0 || !StandIn.Touchscreen.Down) throw new ArgumentOutOfRangeException(nameof(index), "Index out of bounds.");
            return new Touch { fingerId = 0, position = StandIn.Touchscreen.Position };
        }
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>The host's touch at a screen point (pixels).</summary>
    public static class Touchscreen
    {
        public static Vector2 Position;
        public static bool Down;

        /// <summary>The finger moves to the point (a drag in progress, which the game reads from Input).</summary>
        public static void MoveTo(Vector2 point) { Position = point; }
    }
}
