// Stand-in for the Unity engine: WebCamTexture, a plain camera texture on a machine with no cameras.
namespace UnityEngine
{
    public class WebCamTexture : Texture
    {
        public WebCamTexture(string deviceName) { }

        public static WebCamDevice[] devices { get { return new WebCamDevice[0]; } }
        public float requestedFPS { get; set; }

        public void Play() { }
        public void Stop() { }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }
}
