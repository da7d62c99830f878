// Stand-in for the Unity engine: Application, the program's paths (under EngineHost's data folder) and settings as plain values.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string dataPath { get { return EngineHost.Folder("data"); } }
        public static string persistentDataPath { get { return EngineHost.Folder("persistent"); } }
        public static string temporaryCachePath { get { return EngineHost.Folder("cache"); } }
        public static bool isPlaying { get; set; } = true;
        public static string unityVersion { get; set; } = "5.6.0f3";
        public static string version { get; set; } = "1.0.0";
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Only logs the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        /// <summary>
        /// Only sets a host flag; Unity's player quits.
        /// </summary>
        public static void Quit() { EngineHost.QuitRequested = true; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
}
