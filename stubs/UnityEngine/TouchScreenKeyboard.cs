// Stand-in for the Unity engine: TouchScreenKeyboard, a plain on-screen keyboard that is never shown.
namespace UnityEngine
{
    public class TouchScreenKeyboard
    {
        public static bool visible { get { return false; } }
        public bool active { get; set; }
    }
}
