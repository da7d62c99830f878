// Stand-in for the Unity engine: Collider2D, a plain 2D collider.
namespace UnityEngine
{
    public class Collider2D : Behaviour { }
}
