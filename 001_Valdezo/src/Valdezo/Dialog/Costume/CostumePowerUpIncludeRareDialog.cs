/*
 * Shows a power-up confirmation that lists only the selected costumes of rarity 3 or higher.
 * SetUp(List) copies those costumes, in selection order, into the serialized MaterialCostumeIcon
 * slots and hides the leftover slots. Cancel closes the dialog with no callback.
 */
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Scene.Costume;

namespace Valdezo.Dialog.Costume
{
    public class CostumePowerUpIncludeRareDialog : CostumeDialogBase
    {
		public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "Costume/CostumePowerUpIncludeRareDialog";

        [SerializeField]
        private List<MaterialCostumeIcon> powerUpMaterialList_;
        private List<PlayerCostumeInfo> powerUpCostumeList_;

		public override void SetUp()
		{
		}
		public void SetUp(List<PlayerCostumeInfo> selectList)
		{
			powerUpCostumeList_ = selectList;

			int materialCount       = powerUpMaterialList_.Count;
            int materialListIndex   = 0;

            // materialListIndex counts the filled slots. Example: rarities 1, 3, 4, 2 with four
            // slots put the rarity-3 and rarity-4 costumes in slots 0 and 1, and the loop below
            // hides slots 2 and 3.
            foreach (PlayerCostumeInfo costumeInfo in powerUpCostumeList_)
            {
                if (costumeInfo.MasterCostume.Rarity >= 3)   //レア以上
                {
                    powerUpMaterialList_[materialListIndex].gameObject.SetActive(true);
                    // The costume is assigned before SetIconInformation, which receives only the
                    // icon and a status.
                    powerUpMaterialList_[materialListIndex].PlayerCostumeInfo_ = costumeInfo;

                    MaterialCostumeIconBuilder.SetIconInformation(powerUpMaterialList_[materialListIndex],
                                                                   MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial);
                    ++materialListIndex;
                }
            }

            // 残りを非表示に
            for (int emptyCount = materialListIndex; emptyCount < materialCount; ++emptyCount)
            {
				powerUpMaterialList_[emptyCount].gameObject.SetActive(false);
			}
		}
        public override void OnCancelButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
			CloseDialog();
		}
    }
}
