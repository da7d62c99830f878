/*
 * Shows a character card portrait on a CharacterSimpleTexture and switches between a main texture
 * and an overlay texture taken from a Girls2dImageLoader. Awake hides the portrait, disables the
 * BlinkCallbacker and scales the object to the screen. BlinkStart must run before either blink
 * request, because it stores the loader those requests read; the callbacker is enabled only after
 * that. The UITexture and BlinkCallbacker getters fetch their components on first use and cache
 * them.
 */
using UnityEngine;
using Valdezo.Common.StaticScripts;
using Valdezo.NGUIExtendTools;
using Valdezo.Parts;

namespace Valdezo.Common.My2dCardView
{
    /// <summary>
    /// My二次元カード
    /// </summary>
    [RequireComponent(typeof(BlinkCallbacker))]
    [RequireComponent(typeof(UITexture))]
    public class Girls2dCardImage : MonoBehaviour
    {

        /// <summary>
        /// アルファ値
        /// </summary>
        public float Alpha
        {
            set
            {
                // Forwards straight to the serialized CharacterSimpleTexture, which must be
                // assigned in the inspector.
                characterSimpleTexture.alpha = value;
            }
            get
            {
                return characterSimpleTexture.alpha;
            }
        }

        //-------------------------------------------------------------------
        //  パーツ
        //-------------------------------------------------------------------

        /// <summary>
        /// 画像ロードクラス
        /// </summary>
        private Girls2dImageLoader girls2dImageLoader;

        /// <summary>
        /// キャラクター画像
        /// </summary>
        private UITexture MyTexture
        {
            get
            {
                // Cached after the first GetComponent call; RequireComponent keeps the component
                // present on this object.
                if (myTexture == null)
                {
                    myTexture = GetComponent<UITexture>();
                }
                return myTexture;
            }
        }

        /// <summary>
        /// まばたきコールバッカー
        /// </summary>
        private BlinkCallbacker MyBlinkCallbacker
        {
            get
            {
                if (myBlinkCallbacker == null)
                {
                    myBlinkCallbacker = GetComponent<BlinkCallbacker>();
                }
                return myBlinkCallbacker;
            }
        }
        [SerializeField]
        private CharacterSimpleTexture characterSimpleTexture;

        private UITexture myTexture;
        private BlinkCallbacker myBlinkCallbacker;


        /// <summary>
        /// 初期化
        /// </summary>
        protected virtual void Awake()
        {

            //初期化
            SetCharacterTextureVisible(false);
            MyBlinkCallbacker.enabled = false;

            //縦幅に合わせる
            float aspect_ = (float)Screen.width / (float)Screen.height;
            // The scale is the content aspect divided by the screen aspect: with a content aspect
            // of 0.5 and a screen aspect of 0.75, the scale is about 0.667, applied evenly on all
            // three axes.
            float contentsAspect_ = (float)ManualHeightUtility.ValdezoDefaultManualWidth / (float)ManualHeightUtility.ValdezoDefaultManualHeight;
            float nowScale_ = contentsAspect_ / aspect_;
            transform.localScale = new Vector3(nowScale_, nowScale_, nowScale_);
        }



        /// <summary>
        /// まばたきアニメーション開始
        /// </summary>
        public void BlinkStart(Girls2dImageLoader imageLoader)
        {
            girls2dImageLoader = imageLoader;

            // Starts from the main texture with no overlay; if the main load failed, MainTexture
            // is null here.
            characterSimpleTexture.MainTex = girls2dImageLoader.MainTexture;
            characterSimpleTexture.DiffOn = false;

            RequestBlinkDisable();
            MyBlinkCallbacker.enabled = true;
        }

        //まばたき機構を切る
        public void BlinkStop()
        {
            MyBlinkCallbacker.enabled = false;
        }

        //目を開けるリクエスト
        public void RequestBlinkEnable()
        {
            RequestBlink(false);
        }

        //目を閉じるリクエスト
        public void RequestBlinkDisable()
        {
            RequestBlink(true);
        }

        /// <summary>
        /// まばたきリクエスト
        /// </summary>
        private void RequestBlink(bool enable)
        {
            // true shows the main texture with the overlay off. false sets the sub texture as the
            // overlay and turns it on only when that texture exists, so a missing sub image leaves
            // the main one showing.
            if (enable)
            {
                characterSimpleTexture.MainTex = girls2dImageLoader.MainTexture;
                characterSimpleTexture.DiffOn = false;
            }
            else
            {
                characterSimpleTexture.DiffTex = girls2dImageLoader.SubTexture;
                characterSimpleTexture.DiffOn = girls2dImageLoader.SubTexture != null;
            }

        }

        /// <summary>
        /// キャラクター画像表示設定
        /// </summary>
        /// <param name="isShow"></param>
        public void SetCharacterTextureVisible(bool isShow)
        {
            characterSimpleTexture.Visible = isShow;
        }
    }
}
