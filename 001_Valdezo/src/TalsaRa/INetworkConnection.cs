using System.Collections;

namespace TalsaRa
{
    /// <summary>
    /// One prepared call to the native platform; NativePlatformManager.Connect runs it.
    /// </summary>
    public interface INetworkConnection
    {
        IEnumerator Send();
    }
}
