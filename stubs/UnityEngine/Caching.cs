// Stand-in for the Unity engine: Caching, the asset bundle cache (empty: nothing is cached by the engine stand-in).
namespace UnityEngine
{
    public static class Caching
    {
        public static bool CleanCache() { return true; }
    }
}
