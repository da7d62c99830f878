/*
 * Asks the player to confirm selling the selected costumes. SetUp(List,int) shows the localized
 * count message and the comma-formatted sale price. The confirm button sends one sell request
 * holding every selected costume's PlayerCostumeId. The dialog closes with OnCloseEndAction only
 * inside the callback passed to CostumeSell, and cancel closes without a callback.
 */
using UnityEngine;
using System;
using Valdezo.Scene.Costume;
using System.Collections.Generic;

namespace Valdezo.Dialog.Costume
{
    public class CostumeSellConfirmDialog : CostumeDialogBase
    {
		public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "Costume/CostumeSellConfirmDialog";

        [SerializeField]
        private UILabel sellNumLabel_;
        [SerializeField]
        private UILabel receiveMoneyLabel_;

        private List<PlayerCostumeInfo> sellCostumeList_;

		public override void SetUp()
		{
		}
		public void SetUp(List<PlayerCostumeInfo> selectList, int receiveGal)
		{
			sellCostumeList_ = selectList;

            // テキスト付け替えてます
            string tmpText = string.Format(Localization.Get("Costume_Sell_Confirm"), sellCostumeList_.Count);
            sellNumLabel_.text = tmpText;

            receiveMoneyLabel_.text = Utility.StringUtility.AddCommaToString(receiveGal.ToString());
		}
        /// <summary>
        /// Here the close button works as the confirm button: it does not close the dialog directly
        /// but starts the sell request.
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
            // The id array has the same length and order as the selection, index for index.
            request.SellPlayerCostumeList = new string[count];
            for (int sellCos = 0; sellCos < count; ++sellCos)
            {
                request.SellPlayerCostumeList[sellCos] = sellCostumeList_[sellCos].CostumeInfo.PlayerCostumeId;
            }
            Singleton<ApiManager>.Instance.CostumeSell(request, () =>
            {
                CloseDialog(OnCloseEndAction, null, true);
            });
        }
    }
}
