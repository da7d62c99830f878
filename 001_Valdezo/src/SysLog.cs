using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// System log: keeps the latest lines written through it (and through Dbg) so that a support mail
/// can carry them (CollectLog), and writes each line through UnityEngine.Debug.
/// </summary>
public static class SysLog
{
	private const int MaxLines = 500;
	private static readonly Queue<string> lines_ = new Queue<string>();

	public static void Info(string message)
	{
		Add("I", message);
		UnityEngine.Debug.Log(message);
	}

	public static void Error(string message)
	{
		Add("E", message);
		UnityEngine.Debug.LogError(message);
	}

	/// <summary>
	/// Keeps a line without writing it out.
	/// </summary>
	public static void Add(string level, string message)
	{
		lock (lines_)
		{
			lines_.Enqueue(System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + level + " " + message);
			while (lines_.Count > MaxLines)
			{
				lines_.Dequeue();
			}
		}
	}

	/// <summary>
	/// Writes the kept lines, oldest first, to the stream as UTF-8 text.
	/// </summary>
	public static void CollectLog(Stream outputStream)
	{
		string[] copy;
		lock (lines_)
		{
			copy = lines_.ToArray();
		}
		foreach (string line in copy)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(line + "\n");
			outputStream.Write(bytes, 0, bytes.Length);
		}
	}
}
