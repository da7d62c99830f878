// Stand-in for the Unity engine: small enums.
namespace UnityEngine
{
    /// <summary>
    /// Each enum keeps only a few of Unity's members, and these have the same numbers as in Unity.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, Android = 11 }
    public enum RenderTextureFormat { ARGB32 = 0, RGB565 = 4, Default = 7 }
    public enum RenderTextureReadWrite { Default = 0 }
    public enum FilterMode { Point = 0, Bilinear = 1 }
    public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum KeyCode { None = 0, Escape = 27 }
    public enum DepthTextureMode { None = 0, Depth = 1 }
    public enum SkinQuality { Auto = 0, Bone4 = 4 }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4 }
    public enum WrapMode { Default = 0, Loop = 2 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0 }
    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0 }
    public enum FontStyle { Normal = 0 }
    public static class SleepTimeout { public const int NeverSleep = -1; }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1 }
}
