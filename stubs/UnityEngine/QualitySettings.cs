// Stand-in for the Unity engine: QualitySettings, plain quality values.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int masterTextureLimit { get; set; }
    }
}
