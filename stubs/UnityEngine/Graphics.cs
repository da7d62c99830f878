// Stand-in for the Unity engine: Graphics, plain drawing (draws nothing).
namespace UnityEngine
{
    public static class Graphics
    {
        /// <summary>
        /// Blit leaves dest unchanged, unlike Unity, which renders into it.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer, Camera camera = null, int submeshIndex = 0, MaterialPropertyBlock properties = null, bool castShadows = true, bool receiveShadows = true) { }
    }

    public sealed class MaterialPropertyBlock { }
}
