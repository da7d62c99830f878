using System.Collections;
using System.Collections.Generic;
using System.Text;
using Valdezo.Data;

/// <summary>
/// Collects the action logs (a LogConst type with its values) and sends them with Send. The
/// client has no log server address, so a sent entry goes to the system log (SysLog).
/// </summary>
public class LogManager : Singleton<LogManager>
{
	private readonly List<KeyValuePair<string, Hashtable>> logs_ = new List<KeyValuePair<string, Hashtable>>();

	public void SetLog(string type, Hashtable data)
	{
		logs_.Add(new KeyValuePair<string, Hashtable>(type, data ?? new Hashtable()));
	}

	/// <summary>
	/// Sends every entry set since the last send, in order, and clears them.
	/// </summary>
	public void Send()
	{
		foreach (var log in logs_)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("log ").Append(log.Key).Append(" {");
			foreach (DictionaryEntry entry in log.Value)
			{
				builder.Append(' ').Append(entry.Key).Append('=').Append(format(entry.Value));
			}
			builder.Append(" }");
			SysLog.Info(builder.ToString());
		}
		logs_.Clear();
	}

	/// <summary>
	/// Sends the player's current tutorial step.
	/// </summary>
	public void SendTutorialLog()
	{
		Hashtable hash = new Hashtable();
		hash["tutorial_flag"] = DataManager.UserPreference.TutorialClearFlag ? 0 : 1;
		hash["step"] = (int)DataManager.UserPreference.TutorialState;
		SetLog("tutorial", hash);
		Send();
	}

	private static string format(object value)
	{
		var list = value as IEnumerable;
		if (list == null || value is string)
		{
			return value == null ? "null" : value.ToString();
		}
		List<string> items = new List<string>();
		foreach (object item in list)
		{
			items.Add(format(item));
		}
		return "[" + string.Join(",", items.ToArray()) + "]";
	}
}
