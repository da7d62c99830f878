/*
 * Singleton that records the screens a player passes through and decides whether to open a review
 * popup. StartChecking clears state and turns tracking on, PassedDisplay appends screen names, and
 * CheckCompletedRoute compares them with the route registered for a trigger id in OnInitialize.
 * OpenReviewPopup shows the popup only when the player's ReviewPopupStatus is nonzero, the
 * trigger's master config exists with a nonzero Param, and tracking is on, except when it is
 * called for music select. Mismatches and rejected popups call Reset, which clears the record, the
 * tracking flag and the music trigger id.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Utility;

namespace Valdezo.Scene.Review
{

    public class ReviewRouteChecker : Singleton<ReviewRouteChecker>
    {
        private Dictionary<int, List<string>> definedRouteDictionary_;

        private List<string> passedRoute_;

        private bool underRouteChecking_;

        //-----------
        // 外から使うメソッド
        //-----------

        // ミュージックセレクトを検定して表示
        private int musicTriggerId_;

        public int MusicTriggerId_ { get { return musicTriggerId_; } set { musicTriggerId_ = value; } }

        public void SetUp() {
        }

        private void AddDefinedRouteDictionary(int triggerId, params string[] route) {
            // Does nothing before the dictionary exists. Dictionary.Add throws on a repeated key,
            // so each trigger id can be registered only once.
            if (definedRouteDictionary_ == null || route == null) { return; }

            List<string> list = new List<string>();
            foreach(string r in route) {
                list.Add(r);
            }
            definedRouteDictionary_.Add(triggerId, list); 
        }

        override public void OnInitialize()
        {
            // この処理が無いとdllが呼べない時がある
            DontDestroyOnLoad(this);

            passedRoute_ = new List<string>();

            definedRouteDictionary_ = new Dictionary<int, List<string>>();
            // For example, trigger 401 completes only when exactly PayGachaResult and then
            // MyPageTop were passed, in that order.
            AddDefinedRouteDictionary(401, "PayGachaResult", "MyPageTop");
            AddDefinedRouteDictionary(402, "PayGachaResult", "PayGachaTop");
            AddDefinedRouteDictionary(403, "PayGachaResult", "GiftTop");
            AddDefinedRouteDictionary(410, "Avatar_DressUpAfter", "Avatar_DressUp");
            AddDefinedRouteDictionary (409, "InvitationCenterResult", "Avatar_Detail");
        }

        /// <summary>
        /// Also clears MusicTriggerId_, so a later MusicSelectReviewCheck finds 0 and only resets.
        /// </summary>
        private void Reset() {
            passedRoute_.Clear();
            underRouteChecking_ = false;
            MusicTriggerId_ = 0;
        }

        public void StartChecking() {
            Reset();
            underRouteChecking_ = true;
        }

        // 一度通過したルートの内容だけは削除
        public void OnlyRouteClear() {
            // Clears only the recorded names and leaves tracking on; does nothing while tracking
            // is off.
            if (!underRouteChecking_){ return; }

            passedRoute_.Clear();
        }

        #region 画面遷移確認メソッド

        // 各シーンのAwakeで実行することを想定
        public void PassedDisplay(string displayName) {

            if (DataManager.PlayerData.ReviewPopupStatus == 0){ return; }
            if (!underRouteChecking_){ return; }
            passedRoute_.Add(displayName);
        }

        // 全画面遷移が終了したら実行することを想定
        // CheckCompletedRoute＝「ルートチェック」
        public bool CheckCompletedRoute(int triggerId) {

            if (DataManager.PlayerData.ReviewPopupStatus == 0){ return false; }
            if (!underRouteChecking_){ return false; }

            List<string> dRoute;
            try {
                // An unregistered id makes the indexer throw KeyNotFoundException, which is
                // caught, logged and treated as a failed route with a reset.
                dRoute = definedRouteDictionary_[triggerId];
            }
            catch (Exception ex) {
                Dbg.Error("Invalid route trigger specified. id: " + triggerId + " exception: " + ex.ToString());
                Reset();
                return false;
            }

            // 通過した画面名の数を確認
            int pCount = passedRoute_.Count;
            if (pCount > dRoute.Count){
                Reset();
                return false;
            }

            // 正しい順序で画面通過してるか
            bool passed = (pCount == dRoute.Count);
            for (int i = 0; i < pCount; i++){
                if (passedRoute_[i] != dRoute[i]){
                    Reset();
                    return false;
                }
            }

            return passed;
        }

        #endregion

        #region ミュージックセレクト

        public void MusicSelectReviewCheck() {
            if (MusicTriggerId_ == 0) {
                Reset();
                return;
            }
            // Trigger 404 proceeds on any display, and other ids proceed only when the current
            // display is Favorability. Passing music as true below lets OpenReviewPopup skip the
            // tracking check.
            if (MusicTriggerId_ != 404 && GameManager.Instance_.CurrentDisplay_ != GameManager.Displays.Favorability) {
                Reset();
                return;
            }
            OpenReviewPopup(musicTriggerId_, "MusicSelectRotate", true);
        }
        #endregion

        #region レビューポップアップを開く処理

        public void OpenReviewPopup(int triggerId, string path, bool music = false) {

            // 通知設定確認
            if (DataManager.PlayerData.ReviewPopupStatus == 0){
                Reset();
                return;
            }

            // マスター確認
            MasterConfig mConfig = FindData.GetMasterConfig(triggerId);
            if (mConfig == null) {
                Reset();
                return;
            }
            // マスターを確認して表示する判定かどうかを切り替え
            int popupConditions = int.Parse(mConfig.Param);
            if (popupConditions == 0) {
                Reset();
                return;
            }
            // 遷移経過、もしくは直接を検証して表示する判定かどうかを切り替え
            if (!music && !underRouteChecking_) {
                Reset();
                return;
            }
            
            // 経路記録のリセット
            Reset();

            // レビュー表示
			ReviewPopup reviewPopup = DialogsManager.CreateDialog<ReviewPopup>(ReviewPopup.PREFAB_PATH);
            // The Reset just before this turned tracking off, so the next route needs
            // StartChecking again.
            reviewPopup.SetUp(triggerId, path);
            reviewPopup.OpenDialog(null, null, true);
        }
        #endregion
    }
}
