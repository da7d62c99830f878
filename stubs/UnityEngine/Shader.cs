// Stand-in for the Unity engine: Shader, a plain shader reference found by name.
namespace UnityEngine
{
    public class Shader : Object
    {
        public bool isSupported { get { return true; } }

        public static Shader Find(string name) { return new Shader { name = name }; }
        public static void WarmupAllShaders() { }
    }
}
