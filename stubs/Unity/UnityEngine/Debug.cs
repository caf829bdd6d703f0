// Stand-in for UnityEngine.Debug (Unity engine): writes to the console with a level prefix.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write("Log", message, null); }
        public static void Log(object message, Object context) { Write("Log", message, context); }
        public static void LogWarning(object message) { Write("Warning", message, null); }
        public static void LogWarning(object message, Object context) { Write("Warning", message, context); }
        public static void LogError(object message) { Write("Error", message, null); }
        public static void LogError(object message, Object context) { Write("Error", message, context); }
        public static void LogException(Exception exception) { Write("Exception", exception, null); }
        public static void LogException(Exception exception, Object context) { Write("Exception", exception, context); }
        public static void Assert(bool condition) { if (!condition) Write("Assert", "Assertion failed", null); }
        public static void Assert(bool condition, object message) { if (!condition) Write("Assert", message, null); }

        static void Write(string level, object message, Object context)
        {
            var text = message == null ? "Null" : message.ToString();
            // Unity keeps the context apart, to select that object in the editor; this stub
            // appends its name to the text instead.
            if (!ReferenceEquals(context, null)) text += " (" + context.name + ")";
            Console.WriteLine("[" + level + "] " + text);
        }
    }
}
