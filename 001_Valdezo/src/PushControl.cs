using System.Collections.Generic;

/// <summary>
/// Push notifications: the tags that choose which pushes the player receives, tracked events and
/// local notifications. Outside a device there is no push service: the values are held here and
/// logged.
/// </summary>
public static class PushControl
{
	public enum ValdezoTag
	{
		Message,
		Campaign,
		Level,
	}

	public enum ValdezoTrackEventTag
	{
		TutorialClear,
	}

	private static readonly Dictionary<ValdezoTag, string> tags_ = new Dictionary<ValdezoTag, string>();

	public static void ValdezoSetTag(ValdezoTag tag, string value)
	{
		tags_[tag] = value;
		Dbg.Info("Push tag " + tag + " = " + value);
	}

	public static void ValdezoTrackEvent(ValdezoTrackEventTag tag, string value = "")
	{
		Dbg.Info("Push track event " + tag + " " + value);
	}

	/// <summary>
	/// Schedules a local notification afterSec seconds from now.
	/// </summary>
	public static void SetLocalNotification(int afterSec, string message, bool playSound, string iconName, int id)
	{
		Dbg.Info("Local notification " + id + " in " + afterSec + "s: " + message);
	}
}
