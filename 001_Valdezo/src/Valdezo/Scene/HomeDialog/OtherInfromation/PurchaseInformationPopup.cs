/*
 * Shows the player's purchase limit information. OpenDialog waits for the open animation and then
 * fills the birthday, monthly total and threshold labels. It shows one of two object groups chosen
 * by the regulation code, and switches to a repayment button and notice when the player is
 * repaying. Back reopens the other-information popup, and the repayment button fetches purchase
 * info and then swaps this popup for the repayment popup.
 */
using Valdezo.Data;
using Valdezo.Scene.Title;
using System;
using UnityEngine;
using Valdezo.Dialog;

namespace Valdezo.Scene.HomeDialog.OtherInfromation
{
    /// <summary>
    /// 購入情報ポップアップ
    /// </summary>
    public class PurchaseInformationPopup : Dialog.BaseDialog
    {
        [SerializeField]
        private UILabel birthdayLabel_;

        [SerializeField]
        private UILabel paidAmountOfThisMonthLabel_;

        [SerializeField]
        private GameObject beforeObjects_;

        [SerializeField]
        private GameObject afterObjects_;

        [SerializeField]
        private UILabel purchaseThresholdLabel_;

        [SerializeField]
        private GameObject thresholdObjects_;

        [SerializeField]
        private UILabel repaymentLabel;

        [SerializeField]
        private UIButton backButton;

        [SerializeField]
        private UIButton repaymentButton;

        public void CloseButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CloseDialog();
        }

        /// <summary>
        /// The values are applied in the complete callback, so the labels are set only after
        /// opening has finished; the open sound is always requested.
        /// </summary>
        public void OpenDialog(int regulation, string birthday, string total, string threshold)
        {
            base.OpenDialog(complete: () =>
            {
                SetLabels(regulation, birthday, total, threshold);
            },
            isPlayOpenSe: true);
        }

        private void SetLabels(int regulation, string birthday, string total, string threshold)
        {
            // Birthday and monthly total are shown exactly as the strings were passed in, with no
            // formatting.
            birthdayLabel_.text = birthday;
            paidAmountOfThisMonthLabel_.text = total;
            // The threshold string fills argument 0 of the localized template, so a threshold of
            // "10000" appears wherever the template has {0}.
            purchaseThresholdLabel_.text = String.Format(Localization.Get("CesaThresholdText"), threshold);

            // Regulation 0 shows only the before group. Regulation 1 shows the after group
            // together with the threshold group. Any other value logs an error and hides all three
            // groups.
            switch (regulation)
            {
                case 0:
                    beforeObjects_.SetActive(true);
                    afterObjects_.SetActive(false);
                    thresholdObjects_.SetActive(false);
                    break;
                case 1:
                    beforeObjects_.SetActive(false);
                    afterObjects_.SetActive(true);
                    thresholdObjects_.SetActive(true);
                    break;
                default:
                    {
                        const string mes = "PurchaseInfomation UnknownRegulation: ";
                        Dbg.Error(mes + regulation);
                        beforeObjects_.SetActive(false);
                        afterObjects_.SetActive(false);
                        thresholdObjects_.SetActive(false);
                    }
                    break;
            }
            // 借入中の場合
            if (DataManager.PlayerData.PlayerInfo.IsRepayment)
            {
                backButton.gameObject.SetActive(false);
                repaymentButton.gameObject.SetActive(true);
                repaymentLabel.gameObject.SetActive(true);
                // Same repayment layout as the balance popup, but the notice start date comes from
                // the purchase-month response.
                repaymentLabel.text = String.Format(Localization.Get("Shop_Repayment"), DataManager.ResponsePurchaseGetPurchaseMonth.NoticeStartDate);
            }
        }

        public void ReturnButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // The next popup is created in the close callback, so it appears after this one has
            // closed.
            CloseDialog(complete: () =>
            {
                DialogsManager.CreateDialog<OtherInformationPopup>("Prefab/Dialog/Dialogs/HomeDialog/OtherInformationPopup").OpenDialog();
            });
        }

        public void OnTapRepaymentButton()
        {
            RequestPurchaseGetinfo request = new RequestPurchaseGetinfo();
            request.UserToken = DataManager.PlayerData.UserToken;
            // Closing waits for the purchase-info request to return, and the repayment popup opens
            // once closing finishes.
            Singleton<ApiManager>.Instance.PurchaseGetInfo(request, () =>
            {
                CloseDialog(complete: () =>
                {
                    RepaymentPopup popup = DialogsManager.CreateDialog<RepaymentPopup>("Prefab/Dialog/Dialogs/HomeDialog/RepaymentPopup");
                    popup.OpenPopup(() =>
                    {
                        // ポップアップクローズ処理無し
                    }, true);
                });
            });
        }
    }
}
