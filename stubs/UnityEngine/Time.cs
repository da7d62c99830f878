// Stand-in for the Unity engine: Time, the game clock that EngineHost.Step advances once a frame, and the wall clock.
namespace UnityEngine
{
    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch clock_ = System.Diagnostics.Stopwatch.StartNew();

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>Wall-clock seconds since the engine started, as in Unity (it moves within a frame too).</summary>
        public static float realtimeSinceStartup { get { return (float)clock_.Elapsed.TotalSeconds; } }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }
}
