/*
 * Drives the election button on the home screen. HomeLoginSetup takes the button title and badge
 * text from the home-info response. A click plays a sound, calls the web-page start API with the
 * button status from home info, then opens a web view dialog at the URL from the start response.
 * Closing the dialog plays a sound and calls the end API, whose response replaces the title and
 * badge. SetTicketNumBadge hides the badge for empty text, widens the background for texts longer
 * than two characters, and restores the prefab's own sprite and width for shorter ones.
 */
using System;
using Valdezo.Data;
using UnityEngine;

namespace Valdezo.Scene.Home.MyPage
{
    /// <summary>
    /// マイページの選挙投票ボタン
    /// </summary>
    public class ElectionButton : MonoBehaviour
    {
        /// <summary>
        /// 投票券数バッジ背景横幅
        /// </summary>
        private const int ticketNumBgWidth = 110; // 3桁以上幅

        // inspector上に表示
        [SerializeField]
        private UILabel electionStateLabel = null;      // ボタン状態にあわせて"選挙"と"選挙結果"に切り替わるラベル
        
        [SerializeField]
        private UISprite ticketNumBadgeBg = null;       // "バッジの背景＝NoticeNumberBG01"

        [SerializeField]
        private UILabel ticketNumLabel = null;          // "投票券数表示用ラベル"

        [SerializeField]
        private GameObject ticketNumBadge = null;       // バッジ

        // ---- inspector上に表示しない ----
        private readonly string ticketNumObjLongBgName = "NoticeNumberBG02";    // 投票券バッジ背景3桁以上時の画像名
        /// <summary>
        /// The original sprite name and width are captured the first time a non-empty badge is
        /// shown, so later short texts can switch back after a long one replaced them.
        /// </summary>
        private bool ticketNumBgDefaultSaved = false;   // 初期背景を保存済みか
        private string ticketNumBgDefaultName = null;   // 初期背景の画像名
        private int ticketNumBgDefaultWidth = 0;        // 初期背景の幅

        /// <summary>
        /// ホーム画面から起動して初期化
        /// </summary>
        public void HomeLoginSetup()
        {
            electionStateLabel.text = DataManager.ResponseHomeGethomeinfo.WebPageButtonTitle;
            SetTicketNumBadge(DataManager.ResponseHomeGethomeinfo.WebPageButtonBadge);
        }
        
        /// <summary>
        /// 投票券バッジの投票券数を設定
        /// </summary>
        private void SetTicketNumBadge(string ticketNumStr)
        {
            // Null or empty text hides the whole badge and leaves the background as it was.
            if (string.IsNullOrEmpty(ticketNumStr))
            {
                ticketNumBadge.SetActive(false);    // バッジ非アクティブ
                return;
            }

            ticketNumBadge.SetActive(true);         // バッジアクティブ

            ticketNumLabel.text = ticketNumStr;     // バッジラベルに投票券数セット

            if (!ticketNumBgDefaultSaved)
            {
                ticketNumBgDefaultName = ticketNumBadgeBg.spriteName;
                ticketNumBgDefaultWidth = ticketNumBadgeBg.width;
                ticketNumBgDefaultSaved = true;
            }

            // 3文字以上の場合は背景切り替え
            if (ticketNumLabel.text.Length > 2)
            {
                ticketNumBadgeBg.spriteName = ticketNumObjLongBgName;   // 定数＝背景切り替え
                ticketNumBadgeBg.width = ticketNumBgWidth;              // 幅広げる
            }
            else
            {
                ticketNumBadgeBg.spriteName = ticketNumBgDefaultName;   // 初期背景に戻す
                ticketNumBadgeBg.width = ticketNumBgDefaultWidth;       // 初期幅に戻す
            }
        }
        
        /// <summary>
        /// 選挙WEBクエストボタンクリック
        /// </summary>
        public void OnElectionButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // The web view opens only from the start API's callback, since it reads the URL stored
            // from that response.
            ApiCallHomeWebpageStart(delegate {      
                OpenElectionWebView();  // WebPage起動
            });
        }

        /// <summary>
        /// 選挙WEBクエスト開始API 引数; AIP正常終了後にする処理
        /// </summary>
        private void ApiCallHomeWebpageStart(System.Action complete)
        {
            RequestHomeWebpagestart request = new RequestHomeWebpagestart();
            // Both the start and end requests send the button status from the home-info response.
            request.WebPageButtonStatus = DataManager.ResponseHomeGethomeinfo.WebPageButtonStatus;
            Singleton<ApiManager>.Instance.HomeWebpagestart(request, delegate
            {   
                complete();         // API正常終了後の処理
            });
        }

        /// <summary>
        /// 選挙Web処理終了API 引数; AIP正常終了後にする処理
        /// </summary>
        private void ApiCallHomeWebpageEnd(System.Action complete)
        {
            RequestHomeWebpageend request = new RequestHomeWebpageend();
            request.WebPageButtonStatus = DataManager.ResponseHomeGethomeinfo.WebPageButtonStatus;
            Singleton<ApiManager>.Instance.HomeWebpageend(request, delegate
            {
                complete();         // API正常終了後の処理
            });
        }

        /// <summary>
        ///  WebPage起動. 
        /// </summary>
        private void OpenElectionWebView()
        {
            // WebView起動
            Valdezo.Dialog.SimpleWebViewDialog dialog = Valdezo.Dialog.DialogsManager.CreateDialog<Valdezo.Dialog.SimpleWebViewDialog>("Prefab/Dialog/Dialogs/SimpleWebViewDialog");
            if (dialog != null)
            {
                // The third argument runs when the dialog closes; it chains the close sound, the
                // end API and the refresh of title and badge.
                dialog.OpenDialog(DataManager.ResponseHomeWebpagestart.WebPageURL, null, delegate
                {
                    // WebPage閉じる音
                    MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);

                    // WebPageEndAPI
                    ApiCallHomeWebpageEnd(delegate
                    {
                        // ボタンのタイトルをAPIレスポンスから更新
                        electionStateLabel.text = DataManager.ResponseHomeWebpageend.WebPageButtonTitle;

                        // バッジ背景幅をAPIレスポンスから設定
                        SetTicketNumBadge(DataManager.ResponseHomeWebpageend.WebPageButtonBadge);
                    });
                },null,true);
            }
            else
            {
                // Reached when the dialog could not be created; the end API is then not called and
                // the title and badge stay as they were.
                Debug.Log.Error("webViewが見つかりません");
            }
        }
    }
}
