// Stand-in for the Unity engine: Texture2D, a plain texture that keeps its size and the pixels set on it (no image codec).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        Color[] pixels_;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            Resize(width, height);
            this.format = format;
        }

        public TextureFormat format { get; private set; }

        void Resize(int w, int h) { base.width = w; base.height = h; pixels_ = new Color[w * h]; }

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { Resize(width, height); this.format = format; return true; }

        public Color GetPixel(int x, int y)
        {
            if (width == 0 || height == 0) return Color.clear;
            return pixels_[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels_[y * width + x] = color; }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        public void Apply() { }
        public byte[] EncodeToPNG() { return new byte[0]; }

        /// <summary>Takes the size of a PNG (from its header); the pixels stay blank.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P') return false;
            Resize(BigEndian(data, 16), BigEndian(data, 20));
            return true;
        }

        static int BigEndian(byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }
    }
}
