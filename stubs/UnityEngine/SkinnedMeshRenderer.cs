// Stand-in for the Unity engine: SkinnedMeshRenderer, a plain renderer that keeps its bounds and quality.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        public Bounds localBounds { get; set; }
        public SkinQuality quality { get; set; }
    }
}
