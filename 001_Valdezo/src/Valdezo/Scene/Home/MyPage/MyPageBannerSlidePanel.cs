/*
 * Runs the home-screen banner carousel. SetUp keeps only the banners whose image file is already
 * stored locally, drops "car" links while the car URL is empty, and hands the rest to the base
 * panel with x set to the index. With more than one banner, Update counts a 10-second timer down
 * and fills the gauge; at zero it stops the timer and slides left. Each row setup gives the board
 * its image and link, starts the load and restarts the timer. Each slide moves the page dots and
 * runs the optional row action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Scene.Common.UI.ProgressBar;
using Valdezo.Scene.Common.UI.SlidePanel;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.Home.MyPage
{
    /// <summary>
    /// マイページバナースライドパネル.
    /// </summary>
    public class MyPageBannerSlidePanel : SlidePanelDataLayout<BannerSlideBoard, MyPageBannerSlidePanel.SlideData>
    {
        /// <summary>
        ///  倍率
        /// </summary>
        private const float TimeScale_ = 10f;

        /// <summary>
        /// [SerializeField]時間ゲージ 
        /// </summary>
        [SerializeField]
        private UISprite timeGauge_;

        [SerializeField]
        private PageDotView pageDotView_;

        /// <summary>
        /// タイマーカウント.
        /// </summary>
        private float countTimer_;
        /// <summary>
        /// タイマー停止.
        /// </summary>
        private bool isTimerStop_;

        /// <summary>
        /// 行をセットアップしたときに呼ばれるアクション.
        /// </summary>
        private System.Action setUpRowAction_ = default(System.Action);

        // Update is called once per frame
        void Update()
        {
            // タイマーが停止中なら何もしない.
            if (isTimerStop_)
            {
                return;
            }

            // データが1つ以下なら無限短縮ループ防止のため何もしない.
            if (dataList.Count <= 1)
            {
                return;
            }

            // カウントタイマー.
            countTimer_ -= Time.deltaTime;

            // 時間ゲージ適用
            SetAmount(countTimer_, TimeScale_);

            // リロードタイム達しているか.
            if (countTimer_ <= 0.0f)
            {
                // Clamped to zero so the gauge stays full and OnSlide can tell this automatic
                // slide from a manual one while the timer is stopped.
                countTimer_ = 0.0f;

                // 自動スクロールがスクロールバーを押してる時間のトリガーに影響しないよう一時停止.
                isTimerStop_ = true;

                IfPossibleSlide(SlideType.LEFT);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void SetUp()
        {
            //リストを表示するかの条件のデータ取得
            List<BannerInfo> selectBannerInfo = new List<BannerInfo>();
            foreach(var banner in DataManager.ResponseHomeGethomeinfo.BannerList)
            {
                // リンクの先のカー限定コンテンツの配布が未開始の場合は表示しない
                if (banner.Link == "car" && string.IsNullOrEmpty(DataManager.ResponseHomeLogin.CarURL))
                {
                    continue;
                }

                //バナー画像データを確認する.
                string bannerPath = Valdezo.Utility.FileUtility.GetPersistentDataPath()
                    + "/bnr/"
                    + System.IO.Path.GetFileName(banner.ImagePath);
                if (Valdezo.Utility.FileUtility.IsFileExists(bannerPath))
                {
                    //バナー画像データが取得できていたらリストに入れる.
                    selectBannerInfo.Add(banner);
                }
            }

            // バナーが0個の時バナー上部は表示しない
            if (selectBannerInfo == null || selectBannerInfo.Count == 0)
            {
                gameObject.SetActive(false);
                pageDotView_.gameObject.SetActive(false);
                return;
            }

            // リストをクリア.
            dataList.Clear();

            // リストに取得した数分セット.
            for (int i = 0; i < selectBannerInfo.Count; ++i)
            {
                // x is the banner's index and y is always 0, so the banners form a single row.
                dataList.Add(new SlideData(selectBannerInfo[i], i, 0));
            }

            // ページドット生成.
            pageDotView_.Initialize(1, dataList.Count, 26);

            // データセット.
            SetData(dataList);

            // バナー数が1つ以下の場合はゲージを満たす
            if (1 >= dataList.Count)
            {
                // With no arguments SetAmount fills the gauge to 1 - 0 / 1 = 1, a full gauge for a
                // lone banner that never auto-slides.
                SetAmount();
            }

            gameObject.SetActive(true);
            pageDotView_.gameObject.SetActive(true);
        }

        /// <summary>
        /// 行のセットアップアクションのセット.
        /// </summary>
        /// <param name="action">行をセットアップするアクション.</param>
        public void SetRowAction(System.Action action)
        {
            setUpRowAction_ = action;
        }

        /// <summary>
        /// コンテナリストチェック.
        /// </summary>
        public bool CheckContainerList()
        {
            // True when the base panel holds at least one container.
            return (containerList.Count == 0) ? false : true;
        }

        /// <summary>
        /// 行のセットアップ.
        /// </summary>
        /// <param name="board">ボード.</param>
        /// <param name="data">データ.</param>
        protected override void SetUpRow(BannerSlideBoard board, SlideData data)
        {
            // Bad row data hides the panel and its dots and stops the timer, so Update no longer
            // slides.
            if (board == null || data.bannerData == null || data.bannerData.ImagePath == string.Empty)
            {
                // 本当はサーバのバグなんだけどスルー
                gameObject.SetActive(false);
                pageDotView_.gameObject.SetActive(false);
                isTimerStop_ = true;
                Valdezo.Debug.Log.Error("Banner data was not found.");
                return;
            }

            // コンテナがない場合は、初期化
            if (containerList.Count == 0)
            {
                // Rebuilds the banner data when the base panel has no containers yet.
                SetUp();
            }

            //セットするバナー画像とリンクを保持.
            board.bannerURL_ = data.bannerData.ImagePath;
            board.linkURL_ = data.bannerData.Link;

            // バナー画像をロード.
            board.LoadBannerImage();

            //スライドしたときにタイマーをリセットする.
            ResetTimeGauge();
        }

        /// <summary>
        /// スライド時の処理.
        /// </summary>
        /// <param name="type">スライドタイプ.</param>
        /// <param name="movePoint">行列番号.</param>
        /// <returns>行列番号.</returns>
        protected override Point OnSlide(SlideType type, Point movePoint)
        {
            base.OnSlide(type, movePoint);

            // When the timer is stopped the dots are not moved, except for the auto-slide
            // started from Update, which leaves the count at zero.
            if (isTimerStop_ && countTimer_ > 0.0f)
            {
                // スクロールさせないときは何もしない
            }
            else if (type == SlideType.LEFT)
            {
                // 右スライドなら、ドット表示も右にずらす
                pageDotView_.MoveRightCurrentDot();
            }
            else if (type == SlideType.RIGHT)
            {
                // 左スライドなら、ドット表示も左にずらす
                pageDotView_.MoveLeftCurrentDot();
            }

            // Runs after every slide, manual or automatic, once the dots have moved.
            if(setUpRowAction_ != default(Action))
            {
                setUpRowAction_();
            }

            return movePoint;
        }

        /// <summary>
        /// 現在位置を初期値に変更.
        /// </summary>
        public void SetDefaultPosition()
        {
            SetPoint(new Point(0, 0));
        }

        /// <summary>
        /// 現在のスタート時の点の隣のボードを取得.
        /// </summary>
        /// <returns>左のボードを返す.</returns>
        public BannerSlideBoard GetLeftSlideBoard()
        {
            // Returns null when no container exists at that point.
            return GetSlideBoard(new Point(currentPoint.x - 1, 0));
        }

        /// <summary>
        /// 現在のスタート時の点の隣のボードを取得.
        /// </summary>
        /// <returns>右のボードを返す.</returns>
        public BannerSlideBoard GetRightSlideBoard()
        {
            return GetSlideBoard(new Point(currentPoint.x + 1, 0));
        }

        /// <summary>
        /// 現在位置のスライドボード.
        /// </summary>
        /// <returns>スライドボード.</returns>
        public BannerSlideBoard GetCenterSlideBoard()
        {
            return GetSlideBoard(currentPoint);
        }

        /// <summary>
        /// 座標位置にあるボードを返す.
        /// </summary>
        /// <param name="point">ボードの場所.</param>
        /// <returns>該当のボードを返す.</returns>
        private BannerSlideBoard GetSlideBoard(Point point)
        {
            SlidePanelContainer container = GetPanelContainerByPoint(point);
            if (container == null)
            {
                return null;
            }
            return container.gameObject.GetComponent<BannerSlideBoard>();
        }

        /// <summary>
        /// スクロールバーの幅変更.
        /// </summary>
        /// <param name="currentTime">現在の時間</param>
        /// <param name="maxTime">　最大時間</param>
        private void SetAmount(float currentTime = 0.0f, float maxTime = 1.0f)
        {
            // 0制御.
            if (maxTime  != 0f )
            {
                timeGauge_.fillAmount = 1f - currentTime / maxTime;
            }
        }

        /// <summary>
        /// スクロールバーをリセットする
        /// </summary>
        private void ResetTimeGauge()
        {
            countTimer_ = TimeScale_;
            isTimerStop_ = false;
            // The gauge starts empty with the count full and fills as the count falls.
            timeGauge_.fillAmount = 0f;
        }

        /// <summary>
        /// 左にスライド.
        /// </summary>
        public void OnLeftArrowButton()
        {
            // The left arrow uses SlideType.RIGHT, which OnSlide maps to moving the current dot
            // left.
            IfPossibleSlide(SlideType.RIGHT);
        }

        /// <summary>
        /// 右にスライド.
        /// </summary>
        public void OnRightArrowButton()
        {
            // Uses the same SlideType.LEFT as the automatic slide in Update.
            IfPossibleSlide(SlideType.LEFT);
        }


        /// <summary> バナーデータ用スライドデータクラス</summary>
        [Serializable]
        public class SlideData : SlidePanelData
        {
            /// <summary>
            /// バナーデータ.
            /// </summary>
            [SerializeField]
            public BannerInfo bannerData;
 
            /// <summary>
            /// コンストラクタ.
            /// </summary>
            /// <param name="bannerData">バナー情報</param>
            /// <param name="x">x</param>
            /// <param name="y">y</param>
            public SlideData(BannerInfo bannerData,int x, int y)
            {
                this.bannerData = bannerData;
                point.x = x;
                point.y = y;
            }
        }
    }
}
