/*
 * Shows the result of a costume sale. SetUp(int,int,int) writes the money received and the
 * balances before and after, each passed through StringUtility.AddCommaToString. Closing, by
 * button or hardware back, plays the close sound and closes with the inherited OnCloseEndAction.
 */
using UnityEngine;
using Valdezo.Common;
using Valdezo.Scene.Avatar;
using Valdezo.Utility;

namespace Valdezo.Dialog.Costume
{
    public class CostumeSellCompleteDialog : CostumeDialogBase
    {
		public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "Costume/CostumeSellCompleteDialog";

        [SerializeField]
        private UILabel receiveMoneyLabel_;
        [SerializeField]
        private UILabel moneyBeforeLabel_;
        [SerializeField]
        private UILabel moneyAfterLabel_;

		public override void SetUp()
		{
		}
		public void SetUp(int receiveMoney, int beforeMoney, int afterMoney)
        {
            // カンマ追加処理
            receiveMoneyLabel_.text = StringUtility.AddCommaToString(receiveMoney.ToString());
            moneyBeforeLabel_.text = StringUtility.AddCommaToString(beforeMoney.ToString());
            moneyAfterLabel_.text = StringUtility.AddCommaToString(afterMoney.ToString());
        }
		public override void OnClickClose()
		{
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog(OnCloseEndAction);
        }
        /// <summary>
        /// Hardware back takes the same path as the close button, sound included.
        /// </summary>
        public override void TouchBackButtonOnHardForDerived()
        {
            OnClickClose();
        }
    }
}
