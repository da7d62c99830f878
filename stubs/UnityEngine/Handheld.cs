// Stand-in for the Unity engine: Handheld, a plain device activity indicator.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }
}
