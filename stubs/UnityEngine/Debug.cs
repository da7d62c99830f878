// Stand-in for the Unity engine: Debug, writing log lines to the console and raising Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message, null); }
        /// <summary>
        /// The context object is ignored here; Unity's console uses it to point at the object.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message, null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message, null); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }

        static void Write(LogType type, object message, string stackTrace)
        {
            var text = message == null ? "Null" : message.ToString();
            var prefix = type == LogType.Log ? "" : "[" + type + "] ";
            Console.WriteLine(prefix + text + (stackTrace != null ? Environment.NewLine + stackTrace : ""));
            Application.RaiseLog(text, stackTrace ?? "", type);
        }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
}
