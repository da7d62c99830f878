/*
 * Debug calls inside isotope.DebugUtility resolve to this class, whose three logging methods
 * accept format arguments and output nothing.
 */
namespace isotope.DebugUtility
{
	/// <summary>
	/// UnityEngine.Debug wrapper (output disabled)
	/// </summary>
	class Debug  {
	    
		public static void Log(string format, params object[] args)
		{
		}
		
		public static void LogError(string format, params object[] args)
		{
		}

		public static void LogWarning(string format, params object[] args)
		{
		}
	}
}
