// Stand-in for UnityEngine.Debug (Unity engine replacement): logs go to standard output and to
// Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        internal static void Write(LogType type, string message, string stack)
        {
            string prefix = type == LogType.Log ? "" : type + ": ";
            Console.Out.WriteLine(prefix + message);
            Application.RaiseLog(message, stack ?? "", type);
        }

        public static void Log(object message) { Write(LogType.Log, message?.ToString() ?? "Null", null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message?.ToString() ?? "Null", null); }
        public static void LogError(object message) { Write(LogType.Error, message?.ToString() ?? "Null", null); }
        public static void LogException(Exception exception)
        {
            var frames = (exception.StackTrace ?? "").Split('\n');
            string stack = string.Join("\n", Array.FindAll(frames, l => !l.Contains(" System.") && !l.Contains("InvokeStub_")));
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + "\n" + stack.TrimEnd(), exception.StackTrace);
        }
        /// <summary>
        /// The DrawLine and DrawRay methods draw nothing here, unlike Unity, which shows the line
        /// in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
    }
}
