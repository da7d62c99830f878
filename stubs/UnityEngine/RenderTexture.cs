// Stand-in for the Unity engine: RenderTexture, a plain render target that keeps its size.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default, RenderTextureReadWrite readWrite = RenderTextureReadWrite.Default)
        {
            this.width = width; this.height = height; this.format = format;
        }

        public RenderTextureFormat format { get; set; }

        public static RenderTexture active { get; set; }

        public bool Create() { return true; }
        public void Release() { }

        /// <summary>
        /// Each call makes a new texture here, while Unity reuses pooled ones; ReleaseTemporary
        /// does nothing.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            return new RenderTexture(width, height, depthBuffer, format);
        }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }
}
