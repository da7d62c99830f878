/*
 * Confirms a costume sale whose selection includes costumes of rarity 3 or higher, and shows icons
 * for those costumes. SetUp(List,int) shows the localized count and the comma-formatted price,
 * fills the MaterialCostumeIcon slots with the rare costumes in order and hides the rest.
 * Confirming sends one sell request with all selected PlayerCostumeIds and closes with
 * OnCloseEndAction inside the CostumeSell callback. In the editor, OnValidate checks that the
 * serialized references are set.
 */
using UnityEngine;
using System;
using Valdezo.Scene.Costume;
using System.Collections.Generic;
using Valdezo.Debug;

namespace Valdezo.Dialog.Costume
{
    public class CostumeSellIncludeRareDialog : CostumeDialogBase
    {
		public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "Costume/CostumeSellIncludeRareDialog";

        [SerializeField]
        private UILabel sellNumLabel_;
        [SerializeField]
        private UILabel receiveMoneyLabel_;
        [SerializeField]
        private List<MaterialCostumeIcon> sellMaterialList_;

        private List<PlayerCostumeInfo> sellCostumeList_;

		#region editor

		/// <summary>
		/// Checks the serialized references in order, logs with a stack only the first one found
		/// null, and returns false. A true result means all three are set.
		/// </summary>
		private bool Valid()
		{
			if (sellMaterialList_ == null)
			{
				Log.WithStack("sellMaterialList_ have not been set");
				return false;
			}


			if (sellNumLabel_ == null)
			{
				Log.WithStack("sellNumLabel_ have not been set");
				return false;
			}

			if (receiveMoneyLabel_ == null)
			{
				Log.WithStack("receiveMoneyLabel_ have not been set");
				return false;
			}

			return true;
		}
		/// <summary>
		/// バリデートはゲーム中も勝手に走ってしまう。その対応
		/// </summary>
		private void OnValidate()
		{
			// The early return keeps these checks to edit mode, so they do not run during play.
			if(Application.isPlaying)
			{
				return;
			}

			// Only a component that NGUITools.GetActive reports as active is checked, and Valid's
			// result is only logged.
			if( NGUITools.GetActive(this) )
			{
				Valid();
			}
		}
		#endregion
		
		public override void SetUp()
		{
		}
		public void SetUp(List<PlayerCostumeInfo> selectList, int receiveGal)
		{
			sellCostumeList_ = selectList;

            // テキスト付け替えてます
            string tmpText = string.Format(Localization.Get("Costume_Sell_RareInclude"), sellCostumeList_.Count);
            sellNumLabel_.text = tmpText;

            receiveMoneyLabel_.text = Utility.StringUtility.AddCommaToString(receiveGal.ToString());

			int materialCount       = sellMaterialList_.Count;
            int materialListIndex   = 0;

			foreach (PlayerCostumeInfo costumeInfo in sellCostumeList_)
			{
                // Costumes below rarity 3 get no icon but are still part of the sell request.
                if (costumeInfo.MasterCostume.Rarity >= 3)   //レア以上
				{
					sellMaterialList_[materialListIndex].gameObject.SetActive(true);
					sellMaterialList_[materialListIndex].PlayerCostumeInfo_ = costumeInfo;

					 MaterialCostumeIconBuilder.SetIconInformation(sellMaterialList_[materialListIndex],
					                                                MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial);
					++materialListIndex;
				}
			}

			// 残りを非表示に
			for (int emptyCount = materialListIndex; emptyCount < materialCount; ++emptyCount)
			{
				sellMaterialList_[emptyCount].gameObject.SetActive(false);
			}

            SetIconDepth();

		}

        private void SetIconDepth()
        {
        }
        /// <summary>
        /// The close button confirms the sale, and the dialog stays open until the request's
        /// callback runs.
        /// </summary>
        public override void OnClickClose()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            ApiCostumeSell();
        }
        public override void OnCancelButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
			CloseDialog();
		}

        private void ApiCostumeSell()
        {
            var request = new RequestCostumeSell();
            int count = sellCostumeList_.Count;
            request.SellPlayerCostumeList = new string[count];
            for (int sellCos = 0; sellCos < count; ++sellCos)
            {
                request.SellPlayerCostumeList[sellCos] = sellCostumeList_[sellCos].CostumeInfo.PlayerCostumeId;
            }
            // CloseDialog is called only from this callback, with the same arguments as in
            // CostumeSellConfirmDialog.
            Singleton<ApiManager>.Instance.CostumeSell(request, () =>
            {
                CloseDialog(OnCloseEndAction, null, true);
            });
        }
    }
}
