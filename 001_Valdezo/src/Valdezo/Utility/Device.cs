namespace Valdezo.Utility
{
    /// <summary>
    /// The device facts DeviceUtility gathers once.
    /// </summary>
    public class Device
    {
        public string appVersion;
        public string os;
        public string osVersion;
        public string deviceType;
    }
}
