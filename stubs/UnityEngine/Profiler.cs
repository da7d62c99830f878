// Stand-in for the Unity engine: Profiler, memory figures from the .NET runtime.
namespace UnityEngine
{
    public static class Profiler
    {
        public static uint GetTotalAllocatedMemory() { return (uint)System.GC.GetTotalMemory(false); }
        public static uint GetTotalUnusedReservedMemory() { return 0; }
    }
}
