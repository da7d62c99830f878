// Stand-in for the Unity engine: Input, a plain input with no touch screen and no keys held: a mouse position the host may set, and a press of the screen the host gives (EngineHost.PressScreen).
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool touchSupported { get { return false; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }

        public static Touch GetTouch(int index) { throw new UnityException("Index out of bounds."); }
        internal static int pressedFrame_ = -1, polledFrame_ = -1;

        /// <summary>True in the frame of a press of the screen the host gives (EngineHost.PressScreen); the asking is noted.</summary>
        public static bool GetMouseButtonDown(int button)
        {
            polledFrame_ = Time.frameCount;
            return button == 0 && Time.frameCount == pressedFrame_;
        }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == pressedFrame_ + 1; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
    }
}
