// Stand-in for the Unity engine: MeshFilter, a plain holder of a mesh.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
}
