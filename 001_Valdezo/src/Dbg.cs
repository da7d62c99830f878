using UnityEngine;

/// <summary>
/// Debug log of the network, download and loading code: each line goes through UnityEngine.Debug
/// and is kept by SysLog for the support mail.
/// </summary>
public static class Dbg
{
	private static float lastBenchmarkTime_;

	public static void Info(object message, Object context = null)
	{
		SysLog.Add("I", message == null ? "" : message.ToString());
		UnityEngine.Debug.Log(message, context);
	}

	public static void Warning(object message, Object context = null)
	{
		SysLog.Add("W", message == null ? "" : message.ToString());
		UnityEngine.Debug.LogWarning(message, context);
	}

	public static void Error(object message, Object context = null)
	{
		SysLog.Add("E", message == null ? "" : message.ToString());
		UnityEngine.Debug.LogError(message, context);
	}

	public static void Exception(string message)
	{
		Error(message);
	}

	/// <summary>
	/// Device-side trace of asset loading.
	/// </summary>
	public static void iPadLog(string message)
	{
		Info(message);
	}

	/// <summary>
	/// Writes the message with the seconds passed since the previous benchmark line.
	/// </summary>
	public static void LogBenchmark(string message)
	{
		float now = Time.realtimeSinceStartup;
		Info(message + " " + (now - lastBenchmarkTime_).ToString("0.000") + "s");
		lastBenchmarkTime_ = now;
	}
}
