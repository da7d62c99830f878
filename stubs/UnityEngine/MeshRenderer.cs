// Stand-in for the Unity engine: MeshRenderer, a plain renderer.
namespace UnityEngine
{
    public class MeshRenderer : Renderer { }
}
