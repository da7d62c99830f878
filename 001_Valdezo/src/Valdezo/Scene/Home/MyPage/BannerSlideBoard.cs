/*
 * Shows one banner image on a slide panel board. LoadBannerImage requests the bytes for bannerURL_
 * through NetworkManager.Banner, unless that URL was the last one requested. The callback decodes
 * the bytes into this board's texture only if bannerURL_ has not changed meanwhile. The texture is
 * created lazily in Start or LoadEnd, whichever runs first, and is destroyed with the board.
 */
using Valdezo.Common;
using UnityEngine;

namespace Valdezo.Scene.Home.MyPage
{
    public class BannerSlideBoard : Valdezo.Scene.Common.UI.SlidePanel.SlidePanelContainer
    {
        /// <summary> バナー用テクスチャ</summary>
        [SerializeField]
        private UITexture bannerTexture_;

        /// <summary>
        /// Last URL a load was started for; it is never cleared, so asking again for the same URL
        /// does not start a second request.
        /// </summary>
        private string loadingBannerURL_;
        private Texture2D texture_;

        public string bannerURL_ { get; set; }
        public string linkURL_ { get; set; }
        
        private void Start()
        {
            bannerTexture_.shader = Shader.Find("Unlit/NGUI Default Transparent Colored");

            if (texture_ == null)
            {
                texture_ = new Texture2D(bannerTexture_.width, bannerTexture_.height, TextureFormat.RGB24, false);
            }
        }

        /// <summary>
        /// バナー画像を読み込む
        /// </summary>
        public void LoadBannerImage()
        {
            if (!string.IsNullOrEmpty(bannerURL_))
            {
                // ロード開始時のURLを保持
                string loadBannerURL = "" + bannerURL_;

                if (string.IsNullOrEmpty(loadingBannerURL_) || loadingBannerURL_ != loadBannerURL)
                {
                    loadingBannerURL_ = loadBannerURL;
                    Singleton<NetworkManager>.Instance.Banner(loadBannerURL, delegate(byte[] obj)
                    {
                        // ロード中に別のバナーに差し替わっていたら表示しない
                        if (loadBannerURL == bannerURL_)
                        {
                            LoadEnd(obj);
                        }
                    });
                }
            }
        }

        private void LoadEnd(byte[] bin)
        {
            if (texture_ == null)
            {
                texture_ = new Texture2D(bannerTexture_.width, bannerTexture_.height, TextureFormat.RGB24, false);
            }

            // LoadImage replaces the placeholder's contents with the decoded image data.
            texture_.LoadImage(bin);
            bannerTexture_.mainTexture = texture_;
        }
        
        private void OnDestroy()
        {
            if (texture_ != null)
            {
                // The texture was created in code here, so it is destroyed explicitly together
                // with the board.
                DestroyImmediate(texture_);
            }
        }
    }
}
