/*
 * Shows one anniversary reward as a count label and an icon. InitializeData fills both from a
 * reward row, and the icon is loaded through the owning display's texture loader. When the row is
 * null, the parts are hidden instead of filled.
 */
using UnityEngine;
using Valdezo.Common;
using Valdezo.Utility;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.LoginBonus
{
    /// <summary>
    /// リーダー昇格記念ログインボーナスの各報酬セル
    /// </summary>
    public class LeaderAnniversaryLoginBonusRewardCell : MonoBehaviour
    {
        /// <summary>
        /// Serialized number exposed read-only through Num_; nothing here sets or reads it.
        /// </summary>
        [SerializeField]
        private int num_;
        [SerializeField]
        private UILabel itemNum_;
        [SerializeField]
        private UITexture itemImage_;

        public int Num_
        {
            get { return num_; }
        }

        /// <summary>
        /// Passed by reference to the parent's SetTexture on each load, so the parent can write
        /// this cell's queue id into it.
        /// </summary>
        private string cacherQueId_;

        public MasterLoginbonusAnniv MasterLoginbonusAnniv_ { get; set; }

        /// <summary>
        /// Stores the row, then fills the count and the icon.
        /// </summary>
        public void InitializeData(MasterLoginbonusAnniv master, LeaderAnniversaryLoginBonusChildDisplay parentDisplay)
        {
            MasterLoginbonusAnniv_ = master;
            SetItemHaveNumData(master);
            SetItemImageData(master, parentDisplay);
        }

        /// <summary>
        /// 獲得数の更新するように
        /// </summary>
        /// <param name="master">報酬マスター</param>
        private void SetItemHaveNumData(MasterLoginbonusAnniv master)
        {
            if (master == null)
            {
                Utility.Utility.DeactiveObject(itemNum_.cachedGameObject);
                return;
            }
            Utility.Utility.ActiveObject(itemNum_.cachedGameObject);
            // The label reads "X" followed by the count; for example, a count of 5 shows "X5".
            itemNum_.text = "X" + master.Count;
        }

        private void SetItemImageData(MasterLoginbonusAnniv master, LeaderAnniversaryLoginBonusChildDisplay parentDisplay)
        {
            if (master == null || parentDisplay == null)
            {
                Utility.Utility.DeactiveObject(itemImage_.cachedGameObject);
                return;
            }
            Utility.Utility.ActiveObject(itemImage_.cachedGameObject);
            // Loads the icon in the reward format by reward type and id; a missing row or parent
            // hides the icon.
            parentDisplay.SetTexture(itemImage_, Format.Reward, master.Type.ToString(), master.Id.ToString(), ref cacherQueId_);
        }
    }
}
