// Stand-in for the Unity engine: Rigidbody, a plain physics body that keeps its settings.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }
}
