/*
 * Shows a repayment notice whose labels, button state and link come from one of two responses. The
 * choice rests on the isCallApi flag, which OpenPopup stores before SetUp runs. Without the flag
 * the title-screen response is used and the user id and stone labels are cleared. With it, the
 * purchase-info response supplies the user id, stone count, dates and link.
 */
using System;
using Valdezo.Dialog;
using Valdezo.Data;
using UnityEngine;

namespace Valdezo.Scene.Title
{
    public class RepaymentPopup : BaseDialog
    {
        [SerializeField]
        private UILabel userId;
        [SerializeField]
        private UILabel luckStone;
        [SerializeField]
        private UILabel repaymentTime;
        [SerializeField]
        private UIButton repaymentButton;

        /// <summary>
        /// Stays false until OpenPopup sets it, so calling SetUp directly beforehand reads the
        /// title-screen response.
        /// </summary>
        private bool isCallApi;

        public void OpenPopup(Action complete = null, bool isCallApi_ = false)
        {
            isCallApi = isCallApi_;

            SetUp();

            OpenDialog(() =>
            {
                if(complete != null)
                {
                    complete();
                }
            });
        }

        public void SetUp()
        {
            if (!isCallApi)
            {
                userId.text = string.Empty;
                luckStone.text = string.Empty;

                repaymentTime.text = string.Format(Localization.Get("Repayment_Time"), DataManager.ResponseManageTitle.NoticeStartDate, DataManager.ResponseManageTitle.NoticeEndDate);

                // Only a RequestEnable of exactly 0 disables the button; any other value enables
                // it.
                if (DataManager.ResponseManageTitle.RequestEnable == 0)
                {
                    repaymentButton.isEnabled = false;
                }
                else
                {
                    repaymentButton.isEnabled = true;
                }
            }
            else
            {
                userId.text = DataManager.ResponsePurchaseGetinfo.RequestUserId;

                luckStone.text = string.Format(Localization.Get("Repayment_LuckStone"), DataManager.ResponsePurchaseGetinfo.StoneCount);

                repaymentTime.text = string.Format(Localization.Get("Repayment_Time"), DataManager.ResponsePurchaseGetinfo.NoticeStartDate, DataManager.ResponsePurchaseGetinfo.NoticeEndDate);

                if (DataManager.ResponsePurchaseGetinfo.RequestEnable == 0)
                {
                    repaymentButton.isEnabled = false;
                }
                else
                {
                    repaymentButton.isEnabled = true;
                }
            }
        }

        public virtual void OnClickClose()
        {
            // Closes with CloseComplete, whose body is empty.
            CloseDialog(CloseComplete);
        }

        private void CloseComplete()
        {
            
        }

        public void onTapRepaymentButton()
        {
            // Follows the same flag as SetUp, so the opened link comes from the response that
            // filled the labels.
            if (!isCallApi)
            {
                Application.OpenURL(DataManager.ResponseManageTitle.RequestUrl);
            }
            else
            {
                Application.OpenURL(DataManager.ResponsePurchaseGetinfo.RequestUrl);
            }
        }
    }
}
