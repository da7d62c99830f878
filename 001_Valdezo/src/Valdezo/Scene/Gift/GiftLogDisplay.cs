/*
 * Shows the player's received gifts from the server's history, ten to a page. Activation requests
 * page 1 and holds the coroutine until the answer arrives. The page buttons are wired afterwards
 * and call ChangePage, which requests the neighbouring page. Every answer goes through one
 * callback that rebuilds logList_ from the every-items tab, takes the server's page number as
 * currentPage_, and resets the page label, page buttons, empty notice and scroll view.
 * Deactivation clears the list and the scroll view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Utility;

namespace Valdezo.Scene.Gift
{
    /// <summary>
    /// The gifts already received, newest first, a page at a time.
    /// </summary>
    public class GiftLogDisplay : DisplayBase
    {
        /// <summary>Gifts a page holds.</summary>
        private const int UNIT = 10;

        [SerializeField]
        private ScrollViewGiftLogList scrollViewGiftLogList_;
        [SerializeField]
        private UILabel pageLabel_;
        [SerializeField]
        private UIButton previousPageButton_;
        [SerializeField]
        private UIButton nextPageButton_;
        [SerializeField]
        private GameObject noLogLabel_;

        /// <summary>
        /// Rebuilt from scratch on every answer, and the same list object is handed to the scroll
        /// view each time.
        /// </summary>
        private readonly List<GiftStatus> logList_ = new List<GiftStatus>();
        /// <summary>
        /// One-based. After each answer it holds the page the server returned, which need not be
        /// the page that was requested.
        /// </summary>
        private int currentPage_ = 1;

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.GiftLog; }
        }

        public override IEnumerator OnActivateStart()
        {
            currentPage_ = 1;
            // Only the first page's callback clears this flag, so activation does not go on until
            // the rows and page buttons are filled.
            bool isConnecting = true;
            RequestPage(currentPage_, () => { isConnecting = false; });
            while (isConnecting)
            {
                yield return null;
            }
        }

        public override IEnumerator OnActivateComplete()
        {
            // Set replaces any earlier handlers, so activating the display again leaves one page
            // handler per button.
            EventDelegate.Set(previousPageButton_.onClick, () => ChangePage(-1));
            EventDelegate.Set(nextPageButton_.onClick, () => ChangePage(1));
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            logList_.Clear();
            scrollViewGiftLogList_.PanelDeactivate();
            yield break;
        }

        public void OnBackButton()
        {
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GiftTop, null);
        }

        private void ChangePage(int step)
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // The requested page is not range-checked here; the ends are kept by the button states
            // the callback sets.
            RequestPage(currentPage_ + step, null);
        }

        private void RequestPage(int page, System.Action loaded)
        {
            var request = new RequestGiftAllhistory();
            request.Unit = UNIT;
            request.EveryPage = page;
            // Only the every-items tab is read back, so the card, costume and other tabs are
            // always asked for page 1.
            request.CardPage = 1;
            request.CostumePage = 1;
            request.OtherPage = 1;
            Singleton<ApiManager>.Instance.GiftAllhistory(request, () =>
            {
                HistoryGiftTabInfo tab = DataManager.ResponseGiftAllhistory.HistoryEveryTabInfo;
                currentPage_ = tab.CurrentPage;
                // Cleared before the add loop, so a null HistoryGiftList leaves an empty list and
                // shows the no-log notice.
                logList_.Clear();
                if (tab.HistoryGiftList != null)
                {
                    foreach (HistoryGiftInfo gift in tab.HistoryGiftList)
                    {
                        logList_.Add(new GiftStatus(gift.PlayerGiftId, gift.Type, gift.ItemId, gift.Count,
                            TimeUtility.GetUnixTimeToDateTime(gift.ReceiptTime), gift.Message));
                    }
                }
                // With TotalPage 0 and CurrentPage 1, the label shows 1/1. Next is disabled
                // because 1 < 0 fails, and previous is disabled because the page is not above 1.
                pageLabel_.text = tab.CurrentPage + "/" + Mathf.Max(1, tab.TotalPage);
                previousPageButton_.isEnabled = tab.CurrentPage > 1;
                nextPageButton_.isEnabled = tab.CurrentPage < tab.TotalPage;
                noLogLabel_.SetActive(logList_.Count == 0);
                scrollViewGiftLogList_.PanelActivate(logList_, 0);
                // Null when the call comes from a page button; only activation waits on this
                // callback.
                if (loaded != null)
                {
                    loaded();
                }
            });
        }
    }
}
