/*
 * Drives the top screen of deck formation. On activation it copies the last selected deck index
 * from user preferences into the shared FormUnitScene.tempDeckData, refreshes the slide panel and
 * the deck scroll view, and sends any pending edit to the server. Slides and taps both change the
 * target index, which is copied back into preferences and flagged, so OnDeactivateComplete saves
 * it once. The auto order, rename and delete dialogs call back into handlers that send deck API
 * requests. On success, the matching deck in DataManager.PlayerData is overwritten from the update
 * request, and the visible board and cell are redrawn.
 */
using System.Collections;
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog;
using Valdezo.Dialog.FormUnit;
using Valdezo.Scene.FormUnit.Dialog;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.FormUnit
{
    public class FormUnitTopDisplay : FormUnitDisplayBase
    {
        /// <summary>
        /// animation swipe boardの数は編成の数と同じ
        /// </summary>
        [SerializeField]
        private List<DeckDetailSlideBoard> deckDetailSlideBoard_;

        [SerializeField]
        private FormUnitSlidePanel formUnitSlidePanel_;

        [SerializeField]
        private Scene.FormUnit.ScrollView.ScrollViewDeckSelect deckSelectScrollView_;

        // 初回用ダイアログ
        private FormUnitFirstDialog dialog_;

        /// <summary>
        /// Set whenever DataManager.UserPreference changes while this display is open, so
        /// OnDeactivateComplete writes preferences only when something changed; every activation
        /// resets it to false.
        /// </summary>
        private bool editUserPreference_;

        protected override GameManager.Displays Displays_ { get {return GameManager.Displays.FormUnitTop;} }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            deckSelectScrollView_.PanelDeactivate();

            if (editUserPreference_)
            {
                UserPreferenceUtility.Save(DataManager.UserPreference);
            }

            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            editUserPreference_ = false;

            // 編成情報の更新
            FormUnitScene.tempDeckData.TargetDeckIndex_ = DataManager.UserPreference.LastSelectedDeckIndex;

            // パネル更新
            formUnitSlidePanel_.SetOnSlideAction(null);
            // The slide callback is detached for this refresh, so the refresh is not handled as a
            // user slide; UpdateSlidePanel is attached again on the next line.
            formUnitSlidePanel_.CheckAndUpdate();
            formUnitSlidePanel_.SetOnSlideAction(UpdateSlidePanel);

            // An edit made on another display is sent to the server on return;
            // SuccessDeckUpdateGeneric then writes the request into local data and clears
            // TargetEdited_.
            if (FormUnitScene.tempDeckData.TargetEdited_)
            {
                ApiCallDeckupdate(SuccessDeckUpdateGeneric);
            }

            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            // The tap handler is assigned before PanelActivate, so it is in place once the cells
            // are built.
            deckSelectScrollView_.OnNormalTapFunction = OnDeckSelectNormalTap;
            deckSelectScrollView_.PanelActivate(FormUnitScene.tempDeckData.temporaryDeckList);

            // 初めて開いたときだけダイアログ開く
            CheckFirstDialog();

            yield break;
        }

        public override bool CheckBeforeTransition(GameManager.Displays display)
        {
            return true;
        }

        private void OnBackButton()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop);
        }

        public void onAutoFormButton()
        {
            this.OpenDialog<FormUnitColorOrderSortDialog>(
                FormUnitColorOrderSortDialog.PREFAB_PATH,
                CloseAutoOrder)
            .SetUp();
        }

        public void onChangeOrderButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FormUnitChangeOrder);
        }

        public void onEditDeckNameButton()
        {
            this.OpenDialog<FormUnitEditNameDialog>(
                FormUnitEditNameDialog.PREFAB_PATH,
                CloseEditName)
            .SetUp();
        }

        /// <summary>
        /// The delete dialog opens only if the target deck holds at least one non-empty card id or
        /// any of the three costume ids, so a tap on a fully empty deck does nothing. For example,
        /// a deck whose card ids are all empty but which has BodyPlayerCostumeId set still opens
        /// the dialog.
        /// </summary>
        public void onDeleteUnitButton()
        {
            // 少女もしくは着せ替えがついていたらダイアログ表示いれる
            bool hasValue = false;
            var temporayDeckData = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo;

            foreach (var playerCardId in temporayDeckData.PlayerCardIdList)
            {
                if (!string.IsNullOrEmpty(playerCardId))
                {
                    hasValue = true;
                    break;
                }
            }

            // Costumes are checked only when no card was found, because a single hit already
            // decides the result.
            if (!hasValue)
            {
                if (!string.IsNullOrEmpty(temporayDeckData.HeadPlayerCostumeId) ||
                    !string.IsNullOrEmpty(temporayDeckData.BodyPlayerCostumeId) ||
                    !string.IsNullOrEmpty(temporayDeckData.FootPlayerCostumeId))
                {
                    hasValue = true;
                }
            }

            if (hasValue)
            {
                this.OpenDialog<FormUnitDeckDeleteDialog>(FormUnitDeckDeleteDialog.PREFAB_PATH, ApiDeckDelete);
            }
        }

        #region アニメーション変化

        /// <summary>
        /// 着せ替え変更
        /// </summary>
        public void MoveToSelectCostume()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FormUnitChangeCostume);
        }

        #endregion

        /// <summary>
        /// Called by the slide panel with the slide direction. Both branches redraw every cell's
        /// mask from the current TargetDeckIndex_, which UpdateTargetDeckIndex then copies into
        /// preferences.
        /// </summary>
        private void UpdateSlidePanel(bool isLeft)
        {
            MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide);
            if (isLeft)
            {
                deckSelectScrollView_.SetTargetRightCell();
            }
            else
            {
                deckSelectScrollView_.SetTargetLeftCell();
            }
            UpdateTargetDeckIndex();
        }

        /// <summary>
        /// The scroll view has already moved TargetDeckIndex_ to the tapped cell before this runs,
        /// so the slide panel and preferences follow the new index.
        /// </summary>
        private void OnDeckSelectNormalTap(int index)
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            formUnitSlidePanel_.CheckAndUpdate();
            UpdateTargetDeckIndex();
        }

        private void UpdateTargetDeckIndex()
        {
            DataManager.UserPreference.LastSelectedDeckIndex = FormUnitScene.tempDeckData.TargetDeckIndex_;
            editUserPreference_ = true;
        }

        #region ダイアログ実行

        /// <summary>
        /// No further request is sent after renaming: local deck data is updated straight from the
        /// current update request, and a notice is shown.
        /// </summary>
        private void CloseEditName()
        {
            SuccessEditName();
        }

        private void SuccessEditName()
        {
            ApiDeckUpdateSucceedCommonAction();
            string commentString = string.Format(Localization.Get("Common_Notification_ChangeDeckName"));
            CommonNotification_.SendNotification(commentString, Scene.CommonUI.Notifier.NotifyIconType.Info,
                GameManager.Displays.None);
        }

        /// <summary>
        /// After the auto order dialog closes, the reordered target deck is sent to the server, and
        /// SuccessAutoOrder runs on success.
        /// </summary>
        private void CloseAutoOrder()
        {
            ApiCallDeckupdate(SuccessAutoOrder);
        }

        private void SuccessAutoOrder()
        {
            ApiDeckUpdateSucceedCommonAction();
            string commentString = string.Format(Localization.Get("Common_Notification_AutoChangeOrder"));
            CommonNotification_.SendNotification(commentString, Scene.CommonUI.Notifier.NotifyIconType.Info,
                GameManager.Displays.None);
            // 編成オートのミッションクリア送る
            if (DataManager.UserPreference.HasAutomaticallyEdited == 0)
            {
                // The mission clear request is sent only while HasAutomaticallyEdited is 0. Its
                // callback sets the value to 1 and flags preferences for saving, so later auto
                // orders skip the request.
                RequestMissionClear request = new RequestMissionClear {MissionId = 31};
                Singleton<ApiManager>.Instance.MissionClear(request, () =>
                {
                    DataManager.UserPreference.HasAutomaticallyEdited = 1;
                    editUserPreference_ = true;
                });
            }
        }

        /// <summary>
        /// OKでもNOでも編集したら変更は成功している
        /// </summary>
        private void SuccessDeckUpdateGeneric()
        {
            ApiDeckUpdateSucceedCommonAction();
            FormUnitScene.tempDeckData.TargetEdited_ = false;
        }

        /// <summary>
        /// Redraws the slide panel's current board and the target scroll cell from the deck data
        /// that was just written.
        /// </summary>
        private void FormUnitCloseEndAction()
        {
            formUnitSlidePanel_.updateCurrentDisplayBoard();
            deckSelectScrollView_.UpdateCurrentCellInfo();
        }

        #endregion

        #region API

        private void ApiDeckNameUpdateSucceedCallback(FormUnitEditNameDialog dialog)
        {
            
        }
        /// <summary>
        /// 編成更新
        /// </summary>
        /// <param name="succeedAction">成功時Action.</param>
        private void ApiCallDeckupdate(System.Action succeedAction)
        {
            // The request is built from the target deck in tempDeckData, so TargetDeckIndex_ must
            // point at the edited deck when this is called.
            RequestDeckUpdate request = FormUnitScene.tempDeckData.GetTargetDeckRequestUpdate();
            Singleton<ApiManager>.Instance.DeckUpdate(request, succeedAction);
        }

        /// <summary>
        /// Copies the target deck's update request into each PlayerData deck whose DeckIndex
        /// matches. It replaces the name, avatar, the three costume ids and the card id list, then
        /// redraws the board and the cell.
        /// </summary>
        private void ApiDeckUpdateSucceedCommonAction()
        {
            var request = FormUnitScene.tempDeckData.GetTargetDeckRequestUpdate();

            foreach (var deck in DataManager.PlayerData.DeckList)
            {
                if (deck.DeckInfo.DeckIndex == request.DeckIndex)
                {
                    deck.DeckInfo.Name = request.Name;
                    deck.DeckDetail.DeckIndex = request.DeckIndex;
                    deck.DeckInfo.DeckIndex = request.DeckIndex;
                    deck.DeckInfo.PlayerAvatarId = request.PlayerAvatarId;
                    deck.DeckInfo.HeadPlayerCostumeId = request.HeadPlayerCostumeId;
                    deck.DeckInfo.BodyPlayerCostumeId = request.BodyPlayerCostumeId;
                    deck.DeckInfo.FootPlayerCostumeId = request.FootPlayerCostumeId;
                    // A new list is built, so the stored deck does not share its card id list with
                    // the request.
                    deck.DeckInfo.PlayerCardIdList = new List<string>(request.PlayerCardIdList);
                }
            }
            FormUnitCloseEndAction();

        }

        private void ApiDeckDelete()
        {
            RequestDeckDelete request = new RequestDeckDelete();
            // The delete request carries TargetDeckIndex_ plus one; for example, target index 0
            // sends DeckIndex 1.
            request.DeckIndex = FormUnitScene.tempDeckData.TargetDeckIndex_ + 1;
            Singleton<ApiManager>.Instance.DeckDelete(request, () =>
            {
                // On success, the target deck in tempDeckData is replaced by the PlayerData deck
                // at TargetDeckIndex_. The common action then writes a request built from that
                // deck back over the matching entry and redraws.
                FormUnitScene.tempDeckData.SetTargetDeckData(
                    DataManager.PlayerData.DeckList[FormUnitScene.tempDeckData.TargetDeckIndex_]);
                ApiDeckUpdateSucceedCommonAction();
                formUnitSlidePanel_.updateCurrentDisplayBoard();

                string commentString = string.Format(Localization.Get("Common_Notification_DeleteDeck"));
                CommonNotification_.SendNotification(commentString, Scene.CommonUI.Notifier.NotifyIconType.Info,
                    GameManager.Displays.None);

                // Run last, so the deleted deck's cell ends up showing the empty frame.
                deckSelectScrollView_.DeleteCurrentCellInfo();
            });
        }

        #endregion //API

        #region チュートリアルダイアログ

        private void CheckFirstDialog()
        {
            // The first-time dialog opens only while the FirstPopup browse entry is new;
            // OpenFormUnitFirstDialog records it in history first, so later activations skip the
            // dialog.
            if (BrowseUtility.IsNew((int)Browse.FirstPopup, Browse.FirstPopup))
            {
                OpenFormUnitFirstDialog();
            }
        }

        private void OpenFormUnitFirstDialog()
        {
            BrowseUtility.AddHistory((int)Browse.FirstPopup, Browse.FirstPopup);
            dialog_ = DialogsManager.CreateDialog<FormUnitFirstDialog>(FormUnitFirstDialog.PREFAB_PATH,
                dialogParentPanel.gameObject);
            // OpenDialog receives two callbacks: one starts the dialog animation and the other
            // runs SetUp.
            dialog_.OpenDialog(
                () => { dialog_.StartDialogAnimation();},
                () => { dialog_.SetUp();},
                true);
        }
        #endregion
    }
}
