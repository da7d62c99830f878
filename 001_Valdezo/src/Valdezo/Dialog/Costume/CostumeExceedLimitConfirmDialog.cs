/*
 * Shows a confirmation dialog for a costume limit-exceed step, with up to three material icons
 * filled from a list of MiracleSenseIconData by SetUp(List). Each entry's category, rarity and
 * necessary count go into one preset MensHeartIcon slot. Unused slots are hidden, and the icon
 * container moves right for each hidden slot. Cancelling plays the close sound and closes with the
 * inherited OnCancelAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Scene.Avatar.MensHeart;
using Valdezo.Data;
using Valdezo.Scene.Costume;

namespace Valdezo.Dialog.Costume
{
    public class CostumeExceedLimitConfirmDialog : CostumeDialogBase
    {
		public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "Costume/CostumeExceedLimitConfirmDialog";

        [SerializeField]
        private List<MensHeartIcon> miracleSenseIconList_;
        [SerializeField]
        private GameObject iconContainer_;

		public override void SetUp()
		{
		}
        public void SetUp(List<MiracleSenseIconData> materialDataList)
        {
            // Input is rejected with only an error log, and no icon changes, in three cases: the
            // list is empty, it is longer than the slot list, or the serialized slot list does not
            // hold exactly three icons. The third slot's position is read below.
            if ((materialDataList.Count == 0) || (miracleSenseIconList_.Count < materialDataList.Count)
                || miracleSenseIconList_.Count != 3)  //手持ちの不思議力素材種類が4種以上を想定してないので変更不要です
            {
                Valdezo.Debug.Log.Error("DataList exceeds MiraclesenseIconList or index is 0.");
                return;
            }

            for (int iconIndex = 0; iconIndex < miracleSenseIconList_.Count; ++iconIndex)
            {
                if (iconIndex <= materialDataList.Count - 1)
                {
                    miracleSenseIconList_[iconIndex].Type = MensHeartIcon.IconType.MIRACLE_SENSE;
                    miracleSenseIconList_[iconIndex].Category = materialDataList[iconIndex].category_;
                    miracleSenseIconList_[iconIndex].Rarity = materialDataList[iconIndex].rarity_;
                    miracleSenseIconList_[iconIndex].HaveNumber = materialDataList[iconIndex].necessaryCount_;
                    miracleSenseIconList_[iconIndex].gameObject.SetActive(true);
                }
                else
                {
                    miracleSenseIconList_[iconIndex].gameObject.SetActive(false);
                    // Each hidden slot moves the container right by half of the third slot's local
                    // x. Example: with slot 2 at x = 200 and one material given, slots 1 and 2
                    // hide, so the container moves 100 + 100 = 200.
                    iconContainer_.transform.localPosition += (Vector3.right * miracleSenseIconList_[2].transform.localPosition.x / 2);
                }
            }
        }
        public override void OnCancelButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
			CloseDialog(OnCancelAction);
		}
    }
}
