using UnityEngine;
using Valdezo.Scene.Common.UI.SlidePanel;
using Valdezo.Common.StaticScripts;
using Valdezo.Data;
using Valdezo.Debug;

namespace Valdezo.Common.My2dCardView
{
    /// <summary>
    /// 仮想スクロールビュー用の二次元キャラクターカード
    /// </summary>
    public class My2dCardSlidePanelContainer : SlidePanelContainer
    {
        /// <summary>
        /// ロード済みを取得
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                // Follows the loader's main texture only; the blink texture is not needed.
                return loader.IsLoaded;
            }
        }

        /// <summary>
        /// 二次元立ち絵情報
        /// </summary>
        [SerializeField]
        private Girls2dCardImage girls2dCard;

        /// <summary>
        /// 画像ロード
        /// </summary>
        [SerializeField]
        private Girls2dImageLoader loader;


        /// <summary>
        /// タッチボタン
        /// </summary>
        [SerializeField]
        private UIButton touchButton;

        /// <summary>
        /// タッチボタンが押された時のデリゲート
        /// </summary>
        /// <param name="data">押されたコンテナーのデータ</param>
        public delegate void OnTouchButtonClickDelegate(My2dCardSlidePanel.SlideData data);
        public OnTouchButtonClickDelegate onTouchButtonClickDelegate = null;

        /// <summary>
        /// 立ち絵が表示されているかどうか SetVisibleでロード完了してないのにシーンが屁遷移した時、Flushしたら強制的に表示してしまうので、それの抑制用
        /// </summary>
        private bool isTextureVisible = false;



        /// <summary>
        /// データ
        /// </summary>
        internal My2dCardSlidePanel.SlideData nowData;


        private void Awake()
        {
            touchButton.onClick.Add(new EventDelegate(OnClickTouchButton));
        }


        /// <summary>
        /// フラッシュ
        /// </summary>
        public void Flush()
        {
            girls2dCard.SetCharacterTextureVisible(false);
            onTouchButtonClickDelegate = null;
            nowData = null;
            loader.Flush();
        }


        /// <summary>
        /// セットアップ
        /// </summary>
        public void SetUp(My2dCardSlidePanel.SlideData data)
        {
            SetTextureVisible(false);
            // When the same card is set up again, its current load is stopped before StartLoad
            // begins a new one.
            if (nowData != null && nowData.cardInfo != null)
            {
                if (nowData.cardInfo == data.cardInfo)
                {
                    loader.StopLoad();
                }
            }

            girls2dCard.Alpha = 0;
            girls2dCard.SetCharacterTextureVisible(false);
            // The card id turns into the loader key, and "_0" and "_1" are added to it. When the
            // main image is ready, blinking starts and the portrait is shown if it is still asked to be.
            loader.StartLoad(string.Empty + data.cardInfo.CardId, new System.Action(() =>
           {
                SetTextureVisible(isTextureVisible);
                girls2dCard.BlinkStart(loader);
                girls2dCard.Alpha = 1;
                girls2dCard.SetCharacterTextureVisible(isTextureVisible);
           }));

            // nowData is set before the load finishes, so a touch during loading passes along the
            // new card's data.
            nowData = data;
        }


        /// <summary>
        /// テクスチャの表示設定
        /// </summary>
        /// <param name="isShow"></param>
        public void SetTextureVisible(bool isShow)
        {
            isTextureVisible = isShow;
            // The portrait shows only when visibility is requested and the main image is loaded,
            // so a request made before loading does not show a blank or old image.
            girls2dCard.SetCharacterTextureVisible(isTextureVisible && IsLoaded);
        }

        private void OnClickTouchButton()
        {
            if(onTouchButtonClickDelegate != null)
            {
                onTouchButtonClickDelegate(nowData);
            }
        }

    }
}
