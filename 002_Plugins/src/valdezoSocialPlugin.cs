using System;
using UnityEngine;

/// <summary>
/// Social plugin: hands a message to Twitter or LINE by opening their share address.
/// </summary>
public class valdezoSocialPlugin
{
	public static void openTwitter(string message)
	{
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(message));
	}

	public static void openLine(string message)
	{
		Application.OpenURL("line://msg/text/" + Uri.EscapeDataString(message));
	}
}
