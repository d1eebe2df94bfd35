// Stand-in for the Unity engine (UnityEngine): only the members the client code calls, in plain .NET;
// not the real engine.
using System;
using System.Diagnostics;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// A point or direction in 3D space.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    /// <summary>
    /// A rotation; only named in signatures.
    /// </summary>
    public struct Quaternion
    {
    }

    /// <summary>
    /// A scene object's placement; only named in signatures.
    /// </summary>
    public class Transform
    {
    }

    /// <summary>
    /// Base class of script components.
    /// </summary>
    public class MonoBehaviour
    {
    }

    /// <summary>
    /// Writes log messages to the console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// Player preferences; nothing here writes them, so none is ever set.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string GetString(string key, string defaultValue)
        {
            return defaultValue;
        }

        public static bool HasKey(string key)
        {
            return false;
        }
    }

    /// <summary>
    /// Game time.
    /// </summary>
    public static class Time
    {
        private static readonly Stopwatch s_clock = Stopwatch.StartNew();

        /// <summary>
        /// Seconds since the clock started (on first use of Time).
        /// </summary>
        public static float time
        {
            get { return (float)s_clock.Elapsed.TotalSeconds; }
        }
    }
}
