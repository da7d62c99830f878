/*
 * Asks the player for a review and reports the choice to the server. SetUp stores the trigger id
 * and path sent with that report. Each button plays a sound, sends its choice number through
 * ApiManager and closes the dialog in the completion callback; the review choice opens the store
 * page before closing.
 */
using System;
using Valdezo.Scene.CommonUI;
using UnityEngine;

namespace Valdezo.Dialog
{
    public class ReviewPopup : BaseDialog
    {
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/ReviewPopup";

        private const string ReviewPage = "https://play.google.com/store/apps/details?id=com.example.rhythmapp&hl=ja";

        private const int SelectRefuse = 1;
        private const int SelectLater = 2;
        private const int SelectReview = 3;

        private int triggerId_;
        private string path_;

        /// <summary>
        /// Call this before any button is pressed, or the report carries trigger id 0 and a null
        /// path.
        /// </summary>
        public void SetUp(int triggerId, string path = null)
        {
            triggerId_ = triggerId;
            path_ = path;
        }

        public void OnRefuseButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CallNotice(SelectRefuse, () => { CloseDialog(null, null, true); });
        }

        public void OnLaterButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CallNotice(SelectLater, () => { CloseDialog(null, null, true); });
        }

        public void OnReviewButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CallNotice(SelectReview, OpenReviewPage);
        }

        private void OpenReviewPage()
        {
            // Runs as the completion callback handed to NoticeReviewPopup, so the store page opens
            // only once that call invokes it.
            Application.OpenURL(ReviewPage);
            CloseDialog(null, null, true);
        }

        private void CallNotice(int selectNumber, Action complete)
        {
            var requestNotice = new RequestNoticeReviewPopup();
            requestNotice.SelectNumber = selectNumber;
            requestNotice.TriggerId = triggerId_;
            requestNotice.Path = path_;
            Singleton<ApiManager>.Instance.NoticeReviewPopup(requestNotice, complete);
        }
    }
}
