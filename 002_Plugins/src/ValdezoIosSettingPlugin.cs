/*
 * Lets callers edit a user ID, and the wrapper returns true for any input.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ValdezoIosSettingPlugin
{
	[DllImport ("__Internal")]
	private static extern int editUserId( string userIdStr );
	public static bool editUserDefaultsUserId(string userIdStr)
	{
		return true;
	}
}
