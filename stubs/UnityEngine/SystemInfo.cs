// Stand-in for the Unity engine: SystemInfo, plain device values taken from this machine where .NET tells them.
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "PC";
        public static string deviceName { get; set; } = Environment.MachineName;
        public static string operatingSystem { get; set; } = Environment.OSVersion.ToString();
        public static string processorType { get; set; } = System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();
        public static int systemMemorySize { get; set; } = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
        public static string graphicsDeviceName { get; set; } = "None";
        public static string graphicsDeviceVendor { get; set; } = "None";
        public static int graphicsMemorySize { get; set; }

        /// <summary>
        /// Gives true for every format in this stub, whereas Unity answers for the actual graphics
        /// device.
        /// </summary>
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
    }
}
