/*
 * Sets up off-screen rendering on wake. Allocates a temporary render texture sized to the main
 * camera's screen times samplingRatio, points the render camera at it, binds it as a material's
 * main texture and scales a quad to cover the view.
 */
using UnityEngine;

namespace Valdezo.Scene.DanceScene
{
    public class RenderTextureManager : MonoBehaviour
    {
        public Camera useRenderTexCamera_;
        public Camera useSpecialCamera_;
        public Material useRenderMaterial_;
        public GameObject screenQuad_;

        /// <summary>
        /// サンプリング比率
        /// </summary>
        private static float samplingRatio_ = 1f;
        /// <summary>
        /// サンプリング比率
        /// </summary>
        public static float samplingRatio
        {
            get { return samplingRatio_; }
            set { samplingRatio_ = value; }
        }

        void Awake()
        {
            Vector2 screenSize = Camera.main.ViewportToScreenPoint(new Vector2(1.0f, 1.0f));
            int x = (int)(screenSize.x * samplingRatio_);
            int y = (int)(screenSize.y * samplingRatio_);
            // Example: a 1920×1080 screen with a ratio of 0.5 gives a 960×540 texture with a
            // 16-bit depth buffer.
            RenderTexture sampleTexture = RenderTexture.GetTemporary(x, y, 16);
            if (useRenderTexCamera_ != null)
            {
                useRenderTexCamera_.enabled = true;
                useRenderTexCamera_.targetTexture = sampleTexture;

                useSpecialCamera_.enabled = false;
                useSpecialCamera_.targetTexture = sampleTexture;
            }
            if (useRenderMaterial_ != null)
            {
                useRenderMaterial_.SetTexture("_MainTex", sampleTexture);
            }
            if (screenQuad_ != null)
            {
                Vector3 screenSizeInWorld = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, Camera.main.nearClipPlane));
                // Doubling the top-right corner at the near plane gives the full width and height
                // only when the view is centred on world x = y = 0.
                screenSizeInWorld *= 2;
                screenQuad_.transform.localScale = new Vector3(screenSizeInWorld.x, screenSizeInWorld.y, 1);
            }
        }
    }
}
