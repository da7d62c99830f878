/*
 * Shows the player's stone balances. After the open animation it requests the balances from the
 * API, fills the paid and earned labels, and switches to a repayment button and notice when the
 * player is repaying. The back button reopens the other-information popup. The repayment button
 * fetches purchase info and then replaces this popup with the repayment popup.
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
    public class BuyInformationPopup : Dialog.BaseDialog
    {
        [SerializeField]
        private UILabel paidBalanceLabel;

        [SerializeField]
        private UILabel earnedBalanceLabel_;

        [SerializeField]
        private UIButton backButton;

        [SerializeField]
        private UILabel repaymentLabel;

        [SerializeField]
        private UIButton repaymentButton;

        public void CloseButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CloseDialog();
        }

        public override void OpenDialog(Action complete = null, Action beforeAnimation = null, bool isPlayOpenSe = false)
        {
            // The caller's complete argument is not passed on; the base dialog instead gets a
            // callback that loads the balances once opening has finished.
            base.OpenDialog(complete: () =>
            {
                UpdateStoneInfoLabel();
            },
            beforeAnimation,
            isPlayOpenSe);
        }

        private void UpdateStoneInfoLabel()
        {
            // Both labels are hidden while the request is pending and are only shown again inside
            // its callback.
            paidBalanceLabel.enabled = false;
            earnedBalanceLabel_.enabled = false;

            Singleton<ApiManager>.Instance.PurchaseGetstone(() =>
            {
                var result = DataManager.ResponsePurchaseGetstone.StoneInfo;
                // The paid label shows paid plus additional balance, e.g. 100 paid and 20
                // additional display as 120 with the counter suffix; the earned balance is shown
                // on its own.
                paidBalanceLabel.text = (result.PaidBalance + result.AdditionalBalance) + "個";
                earnedBalanceLabel_.text = result.EarnedBalance + "個";

                // 借入中の場合
                if (DataManager.PlayerData.PlayerInfo.IsRepayment)
                {
                    // Only the repaying case changes these objects; otherwise the buttons and
                    // label keep whatever state the prefab gives them.
                    backButton.gameObject.SetActive(false);
                    repaymentButton.gameObject.SetActive(true);
                    repaymentLabel.gameObject.SetActive(true);
                    repaymentLabel.text = String.Format(Localization.Get("Shop_Repayment"), DataManager.ResponsePurchaseGetstone.NoticeStartDate);
                }

                paidBalanceLabel.enabled = true;
                earnedBalanceLabel_.enabled = true;
            });
        }

        public void ReturnButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // The other-information popup is created in the close callback, so it appears only
            // after this popup has finished closing.
            CloseDialog(complete: () =>
            {
                DialogsManager.CreateDialog<OtherInformationPopup>("Prefab/Dialog/Dialogs/HomeDialog/OtherInformationPopup").OpenDialog();
            });
        }

        public void OnTapRepaymentButton()
        {
            RequestPurchaseGetinfo request = new RequestPurchaseGetinfo();
            request.UserToken = DataManager.PlayerData.UserToken;
            // This popup closes only after the purchase-info request returns, and the repayment
            // popup is opened from the close callback.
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
