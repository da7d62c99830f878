// Stand-in for the Unity engine: SceneManager, which unloads the current scene and asks EngineHost.SceneBuilder to build the next.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static Scene active_ = new Scene("");

        public static Scene GetActiveScene() { return active_; }
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadScene(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Engine.LoadScene(sceneName, mode); }
    }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public enum LoadSceneMode { Single = 0, Additive = 1 }
}
