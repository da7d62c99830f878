/*
 * Wraps static calls into Java plugin classes that make the system bars transparent, prepare that
 * bar change, and restart the app. Each method opens an AndroidJavaClass, calls one static method
 * and then disposes the class. Any exception is caught so it never reaches the caller.
 * TransparentBars and Restart log what they catch.
 */
using System;
using UnityEngine;

namespace Plugins
{
public class ValdezoPlugin {

    private static readonly string CLASS_NAME_NavigationBarControll = "jp.co.welbelia.gn.plugin.NavigationBarControll";
    private static readonly string CLASS_NAME_PLUGIN_MISC = "jp.co.welbelia.gn.plugin.PluginMisc";

	// [透過設定：Android]
	public static void TransparentBars(){
	    // Transparent bars cause faults on Tegra 3 devices, so their bars are left as they are.
	    if (SystemInfo.graphicsDeviceName.Contains("Tegra 3"))
	    {
	        return;
	    }

	    try
	    {
	        AndroidJavaClass AndroidPluginClass = new AndroidJavaClass(CLASS_NAME_NavigationBarControll);
	        if (AndroidPluginClass == null)
	        {
	            Debug.LogError("CLASS_NAME_NavigationBarControll is not find.");
	        }
			AndroidPluginClass.CallStatic("TransparentBars");
			AndroidPluginClass.Dispose();
	    }
	    catch (Exception ex)
	    {
	        Debug.LogException(ex);
	    }
	}

	public static void SetUpChangetransparentBars(){
		// Unlike the other two methods, this one discards any exception without logging, so a
		// failure here leaves no trace.
		try
		{
			AndroidJavaClass AndroidPluginClass = new AndroidJavaClass(CLASS_NAME_NavigationBarControll);
			AndroidPluginClass.CallStatic("SetUpChangetransparentBars");
			AndroidPluginClass.Dispose();
		}
		catch (Exception)
		{
		}
	}

    // [再起動]
    public static void Restart()
    {
        try
        {
            AndroidJavaClass AndroidPluginClass = new AndroidJavaClass(CLASS_NAME_PLUGIN_MISC);
            AndroidPluginClass.CallStatic("restart", 2);
            AndroidPluginClass.Dispose();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }
}
}
