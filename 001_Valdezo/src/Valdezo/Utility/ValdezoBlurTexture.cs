/*
 * Blurs a texture on the GPU by drawing it twice through pass 0 of one shared material. The first
 * draw goes from the source into a temporary render texture at intensity 1.0, and the second goes
 * from that into a newly created render texture at the requested intensity. The material is built
 * on first use and kept in a static field, so values set in one call stay on it until the next
 * call overwrites them. The returned texture is owned by the caller.
 */
using UnityEngine;

namespace Valdezo.Utility
{
    public class ValdezoBlurTexture
    {
        private static Material _blurMaterial;

        private static Material BlurMaterial
        {
            get
            {
                if (_blurMaterial == null)
                {
                    _blurMaterial = new Material(Shader.Find("MyShader/ValdezoBlurTexture"));
                }
                return _blurMaterial;
            }
        }

        /// <summary>
        /// 画像からぼかし用のRenderTextureを作ります
        /// </summary>
        /// <param name="sourceTexture">ぼかしたい元画像</param>
        /// <param name="destWidth">目標横サイズ</param>
        /// <param name="destHeight">目標縦サイズ</param>
        /// <param name="rangePow">ぶぼかしの強さ</param>
        /// <param name="intensity">ぼかしの不透明度</param>
        /// <returns>ぼかした後の画像</returns>
        public static RenderTexture Create(Texture sourceTexture, int destWidth, int destHeight, float rangePow, float intensity = .7f)
        {
            //ぼかす原画像
            Texture tex = sourceTexture;
            // Sets the filter mode on the caller's own texture, not on a copy.
            tex.filterMode = FilterMode.Bilinear;
            Material material = BlurMaterial;
            material.SetFloat("_RangePow", rangePow);
            material.SetFloat("_AddU", destWidth);
            material.SetFloat("_AddV", destHeight);

            //横ブレーをかけた画像作成
            RenderTexture dest1 = RenderTexture.GetTemporary(destWidth, destHeight, 0, RenderTextureFormat.ARGB32);
            dest1.filterMode = FilterMode.Bilinear;
            material.SetFloat("_Intensity", 1.0f);
            Graphics.Blit(tex, dest1, material, 0);

            //縦ブレーをかけた画像作成
            RenderTexture dest2 = new RenderTexture(destWidth, destHeight, 0, RenderTextureFormat.ARGB32);
            dest2.filterMode = FilterMode.Bilinear;
            dest2.Create();
            material.SetFloat("_Intensity", intensity);
            Graphics.Blit(dest1, dest2, material, 0);
            RenderTexture.ReleaseTemporary(dest1);

            return dest2;
        }
    }
}
