using System;

namespace Valdezo.Debug
{
    /// <summary>
    /// The game's log: every call writes through UnityEngine.Debug. The DebugXX variants are the
    /// developers' own debug channels and are marked with their tag.
    /// </summary>
    public static class Log
    {
        public static void Debug(object message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void DebugHR(object message)
        {
            write("HR", message);
        }

        public static void DebugIM(object message)
        {
            write("IM", message);
        }

        public static void DebugFJ(object message)
        {
            write("FJ", message);
        }

        public static void DebugAO(object message)
        {
            write("AO", message);
        }

        public static void DebugTK(object message)
        {
            write("TK", message);
        }

        public static void Warning(object message)
        {
            UnityEngine.Debug.LogWarning(message);
        }

        public static void Error(object message, UnityEngine.Object context = null)
        {
            UnityEngine.Debug.LogError(message, context);
        }

        public static void Exception(Exception exception)
        {
            UnityEngine.Debug.LogException(exception);
        }

        /// <summary>
        /// Writes the message with the caller's stack trace, as an error when isError is set.
        /// </summary>
        public static void WithStack(string message, bool isError = false)
        {
            string text = message + "\n" + Environment.StackTrace;
            if (isError)
            {
                UnityEngine.Debug.LogError(text);
            }
            else
            {
                UnityEngine.Debug.Log(text);
            }
        }

        private static void write(string tag, object message)
        {
            UnityEngine.Debug.Log("[" + tag + "] " + message);
        }
    }
}
