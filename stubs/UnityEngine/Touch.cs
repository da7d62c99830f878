// Stand-in for the Unity engine: Touch, a plain screen touch.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
    }
}
