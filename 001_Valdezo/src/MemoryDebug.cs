using UnityEngine;

/// <summary>
/// Memory figures for debug logs.
/// </summary>
public static class MemoryDebug
{
	const float MB = 1024f * 1024f;

	/// <summary>
	/// Memory the engine holds, used and unused, in megabytes.
	/// </summary>
	public static float GetTotalReserveMemoryMb()
	{
		return ((float)Profiler.GetTotalAllocatedMemory() + Profiler.GetTotalUnusedReservedMemory()) / MB;
	}
}
