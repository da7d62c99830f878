// Stand-in for the Unity engine: the host side of the engine, which a console program uses to set the data folder, build scenes and step frames.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>What a host program calls to run the game on this engine stand-in.</summary>
    public static class EngineHost
    {
        static string dataFolder_ = Path.Combine(Path.GetTempPath(), "unity-engine-data");

        /// <summary>The folder of this machine that holds Application.dataPath (data/), persistentDataPath (persistent/) and temporaryCachePath (cache/).</summary>
        public static string DataFolder { get { return dataFolder_; } set { dataFolder_ = Path.GetFullPath(value); } }

        /// <summary>The scene the app opens with (the build's first); the device's restart of the app (AndroidDevice) loads it again.</summary>
        public static string BootScene { get; set; }

        /// <summary>Called with a scene's name when SceneManager loads it; creates that scene's root objects. Awake and OnEnable of what it adds wait until it returns, so it can fill serialized fields first, as a loaded scene has them.</summary>
        public static Action<string> SceneBuilder { get; set; }

        /// <summary>Called by Resources.Load(path, type) to make the asset; null or a null result gives a blank placeholder.</summary>
        public static Func<string, Type, Object> ResourceLoader { get; set; }

        /// <summary>Called by Resources.LoadAll(path) for the assets under that path (an atlas's sprites); null or a null result gives none.</summary>
        public static Func<string, Type, Object[]> AllResourcesLoader { get; set; }

        /// <summary>The methods (at commas, in order) an animation state's clip sends its animator's object at its end (the clip's animation events), by state name.</summary>
        public static Dictionary<string, string> ClipEndEvents { get; } = new Dictionary<string, string>();

        /// <summary>What a Java field or method of that name gives off Android (the device's package info, e.g. versionName).</summary>
        public static Dictionary<string, object> JavaValues { get; } = new Dictionary<string, object>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>Runs one frame of seconds (scene loads, Start, Update, invokes, coroutines, LateUpdate, end of frame, destroys).</summary>
        public static void Step(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Engine.Frame();
        }

        /// <summary>True when a script asked for a press of the screen (Input.GetMouseButtonDown) in the last frame.</summary>
        public static bool ScreenPolled { get { return Input.polledFrame_ >= Time.frameCount; } }

        /// <summary>Presses the screen in the next frame (the mouse button is down then, and up in the one after).</summary>
        public static void PressScreen() { Input.pressedFrame_ = Time.frameCount + 1; }

        /// <summary>Sends OnApplicationPause(paused) to every active script.</summary>
        public static void Pause(bool paused) { Engine.SendAll("OnApplicationPause", paused); }

        /// <summary>A prefab-like GameObject outside the scene: it gets no messages until it is instantiated.</summary>
        public static GameObject NewPrefab(string name) { return new GameObject(name, typeof(Transform), true); }

        internal static string Folder(string sub)
        {
            var path = Path.Combine(dataFolder_, sub);
            Directory.CreateDirectory(path);
            return path.Replace('\\', '/');
        }

        internal static void BuildScene(string name)
        {
            if (SceneBuilder != null) SceneBuilder(name);
            else Debug.LogWarning("EngineHost: no SceneBuilder for scene " + name);
        }
    }
}
