// Stand-in for the Android device: the Java side of the game's plugins, the methods the game calls. The plugin manager and the store answer through UnitySendMessage (the PluginManager object's ResultPlugin); the store charges nothing: every payment is answered cancelled, and it has no purchase left open. The clipboard holds the text copied, StatFs gives the free space of this machine's disk, PluginMisc.restart restarts the app.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>The device's Java classes by name, as the game's plugins call them.</summary>
    internal static class AndroidDevice
    {
        const string PluginManager = "jp.co.welbelia.gn.plugin.PluginManager";
        const string Store = "jp.co.welbelia.gn.plugin.pluginpurchase.PluginPurchase";
        const int BlockSize = 4096;

        /// <summary>Google Play's result code of a payment the user cancelled.</summary>
        const int UserCanceled = 1;

        static string clipboard_ = string.Empty;

        /// <summary>Runs method of the class on the device (init: the object's constructor arguments); false when the device has no such method.</summary>
        internal static bool Call(string className, object[] init, string method, object[] args, out object result)
        {
            result = null;
            switch (className + "." + method)
            {
                case "jp.co.peltalin.clipboardplugin.ClipboardPlugin.copyToClipboard":
                case "jp.co.peltalin.valdezo.CopyToClipboard.Copy":
                    clipboard_ = (string)args[0] ?? string.Empty;
                    return true;
                case "jp.co.peltalin.clipboardplugin.ClipboardPlugin.copyFromCllipboard":
                    result = clipboard_;
                    return true;
                case "android.os.StatFs.getAvailableBlocks":
                    result = (int)Math.Min(int.MaxValue, new DriveInfo((string)init[0]).AvailableFreeSpace / BlockSize);
                    return true;
                case "android.os.StatFs.getBlockSize":
                    result = BlockSize;
                    return true;
                case PluginManager + ".loadPlugin":
                    answer(args[0], 0, "{}");
                    return true;
                case Store + ".payment":
                    answer(args[0], UserCanceled, "{\"error\":{\"code\":\"purchase.canceled\",\"message\":\"The purchase was cancelled.\",\"detail\":\"" + args[3] + "\"}}");
                    return true;
                case Store + ".recovery":
                    answer(args[0], 0, "[]");
                    return true;
                case "jp.co.welbelia.gn.plugin.PluginMisc.restart":
                    Engine.Restart();
                    return true;
            }
            return false;
        }

        /// <summary>A plugin's answer to the request: {"requestId", "errorCode", "result"} sent to the PluginManager object's ResultPlugin at the next frame.</summary>
        static void answer(object requestId, int errorCode, string result)
        {
            string message = JsonFx.Json.JsonWriter.Serialize(new Dictionary<string, object> { { "requestId", requestId }, { "errorCode", errorCode }, { "result", result } });
            Engine.PostFromDevice(() =>
            {
                var manager = GameObject.Find("PluginManager");
                if (manager != null) manager.SendMessage("ResultPlugin", message);
            });
        }
    }
}
