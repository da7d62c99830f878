/*
 * Asks the player to confirm a full LP recovery for luck stones; on confirm it closes and hands
 * control to the parent callback. OnStart fills the cost and owned-stone labels. Each frame,
 * Update rewrites the recovered-LP and max-LP labels, but only when the LP manager reports a
 * change.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.Shop;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Common.UI.ProgressBar;

namespace Valdezo.Dialog.Shop
{
    [DisallowMultipleComponent]
    public class ShopDialogPhysicalHealing : ShopDialogBase
    {
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Shop/Shop_PhysicalHealing";
        public static readonly string PREFAB_PATH_END_DIALOG = "Prefab/Dialog/Dialogs/Shop/Shop_PhysicalHealAfter";

        [SerializeField] private GameObject TextLabelObj;
        [SerializeField] private GameObject LuckStone_;

        [SerializeField] private UILabel recoveredLpLabel_;
        [SerializeField] private UILabel maxLpLabel_;
        /// <summary>
        /// Tracks LP between frames; CheckForUpdateOfLp decides when the labels are rewritten.
        /// </summary>
        private PlayerStatusBar.LpManager lpManager_ = new PlayerStatusBar.LpManager(-1);	// LP更新チェック用.

        void Update()
        {
            UpdateLpLabel();
        }

        protected override void OnStart()
        {
			// Without a TextLabel_Number1 child, none of the labels are filled, including the
			// stone icon count.
			if(TextLabelObj.transform.Find("TextLabel_Number1") == null)
			{
				return;
			}

            var displayedMagicCountLabel = TextLabelObj.transform.Find("TextLabel_Number1").GetComponent<UILabel>();
            var ownLuckstonesCountLabel = TextLabelObj.transform.Find("TextLabel_Number2").GetComponent<UILabel>();
            displayedMagicCountLabel.text = ShopParameter.Instance_.ShopInformation.LpFullRecoveryStone.ToString();
            ownLuckstonesCountLabel.text = DataManager.PlayerData.StoneInfo.StoneCount.ToString();

            var stoneCountLabel = LuckStone_.transform.Find("StoneNum_Label").GetComponent<UILabel>();
            stoneCountLabel.text = ShopParameter.Instance_.ShopInformation.LpFullRecoveryStone.ToString();
        }

        public void OnExecHealing()
        {
            MainSoundManager.Instance_.PlaySE("se_001_ok");
            // The parent callback runs after the close, so setCallback must have been called
            // before this button is pressed.
            CloseDialog(OnCallbackToParent);
        }

        private void UpdateLpLabel()
        {
            // Either label may be missing from the prefab, and then the per-frame update does
            // nothing.
            if (recoveredLpLabel_ == null || maxLpLabel_ == null)
            {
                return;
            }

            if (lpManager_.CheckForUpdateOfLp())
            {
                recoveredLpLabel_.text = PlayerStatusBar.GetLpWhenRecovered().ToString();
                maxLpLabel_.text = "/" + DataManager.PlayerData.PlayerInfo.LpMax.ToString();
            }
        }
    }
}
