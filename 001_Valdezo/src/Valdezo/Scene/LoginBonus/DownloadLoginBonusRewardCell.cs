/*
 * Reward cell for a single login-bonus day. InitializeData fills the count label, item icon and
 * day labels from the row, and keeps the row for the parent display to read. The animation methods
 * switch Animator states when the parent display's sequence calls them. AddDepthPanels and
 * ResetDepthPanels change the ribbon and content panel depths relative to the values captured in
 * Awake.
 */
using System;
using Valdezo.Utility;
using Valdezo.Scene.LoginBonus;

namespace Valdezo.Scene.LoginBonus
{
    /// <summary>
    /// Dlログインボーナスの報酬セル.
    /// </summary>
    public class DownloadLoginBonusRewardCell : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Serialized and exposed through Day_, but InitializeData does not set it; the display
        /// reads the day from MasterLoginbonusDl_ instead.
        /// </summary>
        [UnityEngine.SerializeField]
        private int day_ = 0;
        public int Day_
        {
            get { return day_; }
        }

        [UnityEngine.SerializeField]
        private UILabel dayLabelHeader_ = null;

        [UnityEngine.SerializeField]
        private UILabel dayLabel_ = null;

        [UnityEngine.SerializeField]
        private UILabel itemNum_ = null;

        [UnityEngine.SerializeField]
        private UITexture itemImage_ = null;

        [UnityEngine.SerializeField]
        private UIPanel ribbonPanel_ = null;

        [UnityEngine.SerializeField]
        private UIPanel cellsParentPanel_ = null;

        /// <summary>
        /// Passed by ref into the parent display's SetTexture together with the icon load.
        /// </summary>
        private string cacherQueId_ = null;


        // 親のレイヤーから見たオブジェクトのDepth(初期Depth)
        private int ribbonPanelInitDepth = 0;
        /// <summary>
        /// Captured in Awake, before any AddDepthPanels call, so ResetDepthPanels can restore these
        /// exact values.
        /// </summary>
        private int cellsParentPanelInitDepth = 0;

        /// <summary>
        /// Dlログインマスター
        /// </summary>
        public MasterLoginbonusDl MasterLoginbonusDl_
        {
            get;
            private set;
        }
            
        private UnityEngine.Animator myAnimater_ = null;
        /// <summary>
        /// Looks up the Animator on first use and reuses it on later calls.
        /// </summary>
        private UnityEngine.Animator MyAnimater_
        {
            get
            {
                if (myAnimater_ == null)
                {
                    myAnimater_ = GetComponent<UnityEngine.Animator>();
                }

                return myAnimater_;
            }
        }

        private void Awake()
        {
            ribbonPanelInitDepth = ribbonPanel_.depth;
            cellsParentPanelInitDepth = cellsParentPanel_.depth;
        }

        #region 初期化

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="master"></param>
        /// <param name="parentDisplay"></param>
        public void InitializeData(MasterLoginbonusDl master, DownloadLoginBonusChildDisplay parentDisplay)
        {
            MasterLoginbonusDl_ = master;

            SetItemHaveNumData(master);
            SetItemImageData(master, parentDisplay);
            SetDayLabel(master);
        }

        /// <summary>
        /// 保持個数データのセット
        /// </summary>
        /// <param name="master"></param>
        private void SetItemHaveNumData(MasterLoginbonusDl master)
        {
            if (master == null)
            {
                itemNum_.cachedGameObject.DeactiveObject();
                return;
            }

            itemNum_.cachedGameObject.ActiveObject();
            // Example: Count 5 shows "X5".
            itemNum_.text = "X" + master.Count;
        }

        /// <summary>
        /// アイテムイメージ情報の設定
        /// </summary>
        /// <param name="master"></param>
        /// <param name="parentDisplay"></param>
        private void SetItemImageData(MasterLoginbonusDl master, DownloadLoginBonusChildDisplay parentDisplay)
        {
            if (master == null || parentDisplay == null)
            {
                itemImage_.cachedGameObject.DeactiveObject();
                return;
            }

            itemImage_.cachedGameObject.ActiveObject();
            // The icon is requested under Format.Reward using the row's Type and Id as strings;
            // with no row or no parent display, the icon is hidden.
            parentDisplay.SetTexture(itemImage_, Format.Reward, master.Type.ToString(), master.Id.ToString(), ref cacherQueId_, null);
        }

        /// <summary>
        /// 日付情報のセット
        /// </summary>
        /// <param name="master"></param>
        private void SetDayLabel(MasterLoginbonusDl master)
        {
            if (master == null)
            {
                dayLabelHeader_.text = string.Empty;
                dayLabel_.text = string.Empty;
                return;
            }

            // The same localized day text goes into both the header and the main label.
            string text = string.Format(Localization.Get("LoginBonus_All_DayFormat"), master.Day);
            dayLabel_.text = text;
            dayLabelHeader_.text = text;
        }
        #endregion

        #region アニメーション

        /// <summary>
        /// 受け取る前のアイテム表示状態にリセット.
        /// </summary>
        public void Reset()
        {
            // Clears isNext and returns the Animator to the unclaimed item state.
            MyAnimater_.SetBool("isNext", false);
            MyAnimater_.Play("DownloadsMemorialbonusIconAnim_UsuallyItem");
        }

        public void SetHaveGotItem()
        {
            MyAnimater_.Play("DownloadsMemorialbonusIconAnim_HaveGotItem");
        }

        /// <summary>
        /// 報酬を受け取る状態のアイテム表示状態.
        /// </summary>
        public void SetGetItem()
        {
            MyAnimater_.SetBool("isNext", false);
            MyAnimater_.Play("DownloadsMemorialbonusIconAnim_GetItem");
        }

        /// <summary>
        /// 受け取って引くアニメーション
        /// </summary>
        public void SetRecedeItem()
        {
            // Cancels any pending Invoke of this method by name on this behaviour, then sets
            // isNext so the Animator can leave the get state.
            CancelInvoke("SetRecedeItem");
            MyAnimater_.SetBool("isNext", true);
        }

        /// <summary>
        /// 次の報酬アニメーション
        /// </summary>
        public void SetNextGetItem()
        {
            MyAnimater_.Play("BeginnerloginbonusIconAnim_NextGet");
        }

        /// <summary>
        /// UIPanelの描画順Depthを加算する
        /// </summary>
        /// <param name="addDepth"></param>
        public void AddDepthPanels(int addDepth)
        {
            addDepth += ribbonPanelInitDepth;

            ribbonPanel_.depth = ribbonPanelInitDepth + addDepth;
            cellsParentPanel_.depth = cellsParentPanelInitDepth + addDepth;
        }

        /// <summary>
        /// UIPannelの描画順Depth初期化する
        /// </summary>
        public void ResetDepthPanels()
        {
            // Restores the depths captured in Awake, undoing any earlier AddDepthPanels call.
            ribbonPanel_.depth = ribbonPanelInitDepth;
            cellsParentPanel_.depth = cellsParentPanelInitDepth;
        }
        #endregion
    }
}
