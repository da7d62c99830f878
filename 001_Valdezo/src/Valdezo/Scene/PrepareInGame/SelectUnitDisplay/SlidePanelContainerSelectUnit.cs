/*
 * Fills one page of the pre-stage unit-selection slide panel with a deck's card icons, its stamina
 * and performance totals for the prepared song, the lead skills of the deck's first card and of
 * the guest, the unit name and the appeal costume settings. SetUpData is the entry point and must
 * run before anything else, because it stores the deck, the parent panel and the card-tap callback
 * that later calls read. The nested ApealSettingPanel builds or copies the appeal selection and
 * draws the three costume slots. The result is kept in AppealSelectData_ and, outside the
 * tutorial, written to the shared user preference and saved. Tapping the appeal button opens the
 * parent's popup, and a non-null result from it re-runs SetAppealInfo, which redraws and saves
 * again.
 */
using System;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Parts;
using Valdezo.Scene.Common.UI.SlidePanel;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.PrepareInGame.SelectUnitDisplay
{
    /// <summary>
    /// Each instance shows one deck, so DeckInfo_ and AppealSelectData_ belong to that instance.
    /// The saved appeal list is shared by all instances through DataManager.UserPreference.
    /// </summary>
    public class SlidePanelContainerSelectUnit : SlidePanelContainer
    {
        /// <summary>ユニット女最大数</summary>
        private const int MaxGirlCellNum = 7;

        /// <summary>リードスキルの対象のデッキカードインデックス</summary>
        private const int DeckCardArrayLeadGirlIndex = 0;

        /// <summary>スライドするパネルに配置されたユニット名のラベル</summary>
        [SerializeField]
        private UILabel unitNameLabel_;

        /// <summary>スライドするパネルに配置されたスタミナのラベル</summary>
        [SerializeField]
        private UILabel totalStaminaLabel_;

        /// <summary>スライドするパネルに配置された演出力のラベル</summary>
        [SerializeField]
        private UILabel totalPerformansLabel_;

        // スライドするパネルに配置された演出力補正値のラベル
        [SerializeField]
        private UILabel totalCorrectionPerformansLabel_;

        /// <summary>スライドするパネルに配置されたリードスキルの名前のラベル</summary>
        [SerializeField]
        private UILabel leadSkillNameLabel_;

        /// <summary>スライドするパネルに配置されたリードスキルの内容のラベル</summary>
        [SerializeField]
        private UILabel leadSkillEffectLabel_;

        /// <summary>スライドするパネルに配置されたゲストのアイコン</summary>
        [SerializeField]
        private GirlIconSetting guestGirl_;

        /// <summary>スライドするパネルに配置されたゲストリーダーのリードスキルの名前のラベル</summary>
        [SerializeField]
        private UILabel guestLeadSkillNameLabel_;

        /// <summary>スライドするパネルに配置されたゲストリーダーのリードスキルの内容のラベル</summary>
        [SerializeField]
        private UILabel guestLeadSkillEffectLabel_;

        /// <summary>スライドするパネルに配置されたアピール設定パネルクラス</summary>
        [SerializeField]
        private ApealSettingPanel apealSettingPanel_;

        /// <summary>スライドするパネルに配置されたアピール設定ボタン</summary>
        [SerializeField]
        private ButtonObject apealSettingButton_;

        /// <summary>スライドするパネルに配置されたアピール設定ボタンのフレームのスプライト</summary>
        [SerializeField]
        private UISprite apealSettingButtonFlame_;

        /// <summary>ユニットアイコン</summary>
        [SerializeField]
        private GirlIconSetting[] unitGirlArray_ = new GirlIconSetting[MaxGirlCellNum];

        /// <summary>デッキ情報</summary>
        public DeckInfo DeckInfo_
        {
            // Set only by SetUpData. The appeal button callback and GetSelectedCostumeListInOrder
            // read it, so both depend on SetUpData having run first.
            get;
            private set;
        }

        /// <summary>親のスライドするパネル</summary>
        private SlidePanelSelectUnit parentSlidePanel_
        {
            // Used only to reach the appeal popup when the appeal button is tapped.
            get;
            set;
        }

        /// <summary>アピール選択データ</summary>
        public AppealSelectData AppealSelectData_
        {
            // Written by SetAppealInfo, SetAppealInfoForTutorial and the popup completion
            // callback, and read when mapping selected slots to costume ids.
            get;
            set;
        }

        /// <summary>デッキカードが選択された時のコールバック</summary>
        private Action<PlayerCardInfo> deckCardTapAction_;

        /// <summary>
        /// ユーザ保存データからデッキに該当するアピール選択データを見つけて返します
        /// </summary>
        /// <param name="deckInfo">デッキ情報</param>
        /// <returns>該当するアピール選択データ</returns>
        public static AppealSelectData FindAppealSelectDataForUserPreference(DeckInfo deckInfo)
        {
            // A null deck returns null, the same as a deck with no saved entry. Callers pass that
            // null on to SetData, which then builds a default selection.
            if (deckInfo != null)
            {
                // Linear scan in which the first entry with a matching deck id wins, so any later
                // duplicate would never be returned. RegistAppealSelectData uses this lookup to
                // decide between updating an entry and appending one.
                foreach (AppealSelectData data in DataManager.UserPreference.AppealSelectDataList_)
                {
                    if (data != null
                        && data.PlayerDeckId_ == deckInfo.PlayerDeckId)
                    {
                        return data;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// ユーザーデータやインゲーム準備データから必要な情報を取り出し表示しているUIにセットします
        /// </summary>
        /// <param name="deckInfo">デッキ情報</param>
        /// <param name="parentSlidePanel">親のスライドするパネル</param>
        /// <param name="deckCardTap">デッキカードが選択された時のコールバック</param>
        public void SetUpData(DeckInfo deckInfo, SlidePanelSelectUnit parentSlidePanel, Action<PlayerCardInfo> deckCardTap)
        {
            // These three must be stored before the steps below, because the icons are handed
            // deckCardTapAction_ and later appeal-button taps read DeckInfo_ and
            // parentSlidePanel_.
            this.DeckInfo_ = deckInfo;
            this.parentSlidePanel_ = parentSlidePanel;
            this.deckCardTapAction_ = deckCardTap;

            SetDeckCardsWithOtherInfo(deckInfo);

            // The guest comes from the in-game preparation data, not from the deck, so this step
            // does not depend on deckInfo.
            SetGuestLeadInfo();

            // アピール情報
            // チュートリアル中の場合
            if (!DataManager.UserPreference.TutorialClearFlag)
            {
                // Until the tutorial is cleared, the deck's own costumes are ignored, a fixed
                // selection is shown and nothing is written to the saved preference.
                SetAppealInfoForTutorial();
            }
            else
            {
                // Passes the saved selection for this deck, or null when none exists.
                // SetAppealInfo saves whatever it ends up showing, so the first visit to a deck
                // with costumes creates its saved entry.
                SetAppealInfo(deckInfo, FindAppealSelectDataForUserPreference(deckInfo));
            }

            // Set last; a null deck gives an empty name.
            SetUnitNameLabel(deckInfo);
        }

        /// <summary>
        /// デッキカードの情報や演出情報にもとづいたUI情報のセット
        /// </summary>
        /// <param name="deckInfo">デッキ情報</param>
        private void SetDeckCardsWithOtherInfo(DeckInfo deckInfo)
        {
            // リードスキルの設定用
            PlayerCardInfo leadCardInfo = null;

            // インゲーム準備情報のなかから楽曲情報をひっぱってくる
            int totalStamina = 0;
            // The performance total and its difference both use the current song's attribute, so
            // the same deck can show different numbers for different songs.
            int totalPerformans = 0;
            int diffPerformance = 0;

            // When the prepared song's music id finds no master data, all three totals stay 0: the
            // labels then show 0 and the bonus label is cleared.
            MasterMusic inGamePrepareMusicData = FindData.GetMasterMusic(DataManager.InGamePrepareData.MusicId_);
            if (inGamePrepareMusicData != null)
            {
                totalStamina = deckInfo.GetTotalStageLp();
                totalPerformans = deckInfo.GetTotalExtraPerformanceByAttribute(
                    ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(inGamePrepareMusicData.Category));
                diffPerformance = deckInfo.GetDiffExtraPerformanceByAttribute(
                    ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(inGamePrepareMusicData.Category));
            }

            // Starts as an empty list so that a null deck or a null id list gives zero loop
            // passes.
            List<string> cardIdList = new List<string>();
            if (deckInfo != null && deckInfo.PlayerCardIdList != null)
            {
                cardIdList = deckInfo.PlayerCardIdList;
            }

            // Walks the deck's card ids, not the icon slots. Icons at indices at or beyond the
            // card count are not touched here and keep whatever they showed before.
            for (int index = 0; index < cardIdList.Count; index++)
            {
                // When no icon is returned for this index, the whole pass is skipped, including
                // the lead check at index 0.
                GirlIconSetting girlIconSetting = Utility.Utility.FindByOrder(unitGirlArray_, index);
                if (girlIconSetting == null)
                {
                    continue;
                }

                // The card is looked up by the id at the same position, so icon order matches the
                // deck's id order.
                PlayerCardInfo playerCardInfo = FindData.GetPlayerCardInfo(Utility.Utility.FindByOrder(cardIdList, index));

                // The icon is set before the null check, so a card id that finds no card still
                // refreshes its slot. Every deck icon gets the same tap callback.
                girlIconSetting.SetDataFromPlayerCardInfo(GirlIconMode.Mode02, "SelectUnitDisplay", playerCardInfo, null, deckCardTapAction_);

                if (playerCardInfo == null)
                {
                    continue;
                }

                // Only the card at index 0 is the leader. If that card is missing, the deck shows
                // no lead skill even when later cards exist.
                if (index == DeckCardArrayLeadGirlIndex)
                {
                    leadCardInfo = playerCardInfo;
                }
            }

            // リードスキルの設定
            if (leadCardInfo == null)
            {
                // No leader card: both labels use the LeadSkill_Have_Nothing text, and the effect
                // label keeps the Caption_Skill_Effect prefix.
                leadSkillNameLabel_.text = Localization.Get("LeadSkill_Have_Nothing");
                leadSkillEffectLabel_.text = Localization.Get("Caption_Skill_Effect") + Localization.Get("LeadSkill_Have_Nothing");
            }
            else
            {
                // A Leader_skill_id of 0 is treated as having no lead skill and gives the same
                // text as having no leader card.
                if (leadCardInfo.MasterCardSkill.Leader_skill_id == 0)
                {
                    leadSkillNameLabel_.text = Localization.Get("LeadSkill_Have_Nothing");
                    leadSkillEffectLabel_.text = Localization.Get("Caption_Skill_Effect") + Localization.Get("LeadSkill_Have_Nothing");
                }
                else
                {
                    leadSkillNameLabel_.text = leadCardInfo.MasterCardSkill.Leader_name;
                    // In every branch the effect label is the Caption_Skill_Effect text followed
                    // by the detail or the "nothing" text.
                    leadSkillEffectLabel_.text = Localization.Get("Caption_Skill_Effect") + leadCardInfo.MasterCardSkill.Leader_detail;
                }
            }
            
            // ステータス設定
            totalStaminaLabel_.text = totalStamina.ToString();
            // Both totals are printed as plain integers with no separators.
            totalPerformansLabel_.text = totalPerformans.ToString();
            // Only a positive difference is shown. For example, 120 becomes
            // ([ffff00]+120[ffffff]): the NGUI color tags draw +120 in yellow and switch back to
            // white for the closing bracket. Zero or a negative value clears the label.
            if (diffPerformance <= 0)
            {
                totalCorrectionPerformansLabel_.text = string.Empty;
            }
            else
            {
                totalCorrectionPerformansLabel_.text = "([ffff00]+" + diffPerformance.ToString() + "[ffffff])";
            }
        }

        /// <summary>
        /// ゲストリーダー情報のセット
        /// </summary>
        private void SetGuestLeadInfo()
        {
            // ゲスト情報の取得
            StageGuestInfo stageGuestInfo = DataManager.InGamePrepareData.StageGuestInfo_;

            // ゲストカードのCPI取得
            PlayerCardInfo guestLeadPlayerCardInfo = null;
            if (stageGuestInfo != null)
            {
                // A PlayerCardInfo is built from the guest's support card. With no guest it stays
                // null, and the guest icon below is still set from it, with the same tap callback
                // as the deck icons.
                guestLeadPlayerCardInfo = MasterDataUtility.GetCard(stageGuestInfo.SupportCardInfo);
            }

            // リードスキル設定
            MasterCardSkill guestLeadMasterCardSkill = stageGuestInfo != null ? FindData.GetMasterCardSkill(stageGuestInfo.SupportCardInfo.CardId) : null;

            // レイアウトの初期化
            guestGirl_.SetDataFromPlayerCardInfo(GirlIconMode.Mode02, "SelectUnitDisplay", guestLeadPlayerCardInfo, null, deckCardTapAction_);
            // The skill is looked up by the support card's CardId, separately from the card info
            // above. No guest, no skill found and a Leader_skill_id of 0 all give the
            // Appeal_Have_Nothing text.
            if (guestLeadMasterCardSkill == null)
            {
                guestLeadSkillNameLabel_.text = Localization.Get("Appeal_Have_Nothing");
                guestLeadSkillEffectLabel_.text = Localization.Get("Caption_Skill_Effect") + Localization.Get("Appeal_Have_Nothing");
            }
            else
            {
                if (guestLeadMasterCardSkill.Leader_skill_id == 0)
                {
                    guestLeadSkillNameLabel_.text = Localization.Get("Appeal_Have_Nothing");
                    guestLeadSkillEffectLabel_.text = Localization.Get("Caption_Skill_Effect") + Localization.Get("Appeal_Have_Nothing");
                }
                else
                {
                    guestLeadSkillNameLabel_.text = guestLeadMasterCardSkill.Leader_name;
                    // The guest effect label is built the same way as the deck's: prefix plus
                    // detail.
                    guestLeadSkillEffectLabel_.text = Localization.Get("Caption_Skill_Effect") + guestLeadMasterCardSkill.Leader_detail;
                }
            }
        }

        /// <summary>
        /// アピール選択データの書き込み
        /// </summary>
        /// <param name="deckInfo">デッキ情報</param>
        /// <param name="newAppealSelectData">新しいアピール選択データ</param>
        private void RegistAppealSelectData(DeckInfo deckInfo, AppealSelectData newAppealSelectData)
        {
            // 設定されているはずのデータを探す
            AppealSelectData currentAppealSelectData = FindAppealSelectDataForUserPreference(deckInfo);

            // なかったら追加
            if (currentAppealSelectData == null)
            {
                // リストに追加
                DataManager.UserPreference.AppealSelectDataList_.Add(newAppealSelectData);
            }
            // あったら新しい情報で上書き
            else
            {
                // Appends when this deck has no entry, otherwise overwrites the found entry
                // through ResetData, so entries made only through this method stay one per deck
                // id. The preference is saved right after, on every call, whichever branch ran.
                currentAppealSelectData.ResetData(newAppealSelectData.PlayerDeckId_, newAppealSelectData.IsCostumeDataList_, newAppealSelectData.IsAutoMode_);
            }

            // セーブデータを更新
            UserPreferenceUtility.Save(DataManager.UserPreference);
        }

        /// <summary>
        /// アピール情報の再セット
        /// </summary>
        /// <param name="deckInfo">デッキ情報</param>
        /// <param name="currentAppealSelectData">アピール選択データ</param>
        public void SetAppealInfo(DeckInfo deckInfo, AppealSelectData currentAppealSelectData)
        {
            // SetData builds a default selection when currentAppealSelectData is null, otherwise a
            // new object from it. It also clears the flag of any slot without a costume, so the
            // returned value, not the argument, is what gets stored and saved.
            AppealSelectData appealSelectData = apealSettingPanel_.SetData(
                deckInfo.PlayerDeckId,
                FindData.GetPlayerCostumeInfo(deckInfo.HeadPlayerCostumeId),
                FindData.GetPlayerCostumeInfo(deckInfo.BodyPlayerCostumeId),
                FindData.GetPlayerCostumeInfo(deckInfo.FootPlayerCostumeId),
                currentAppealSelectData);

            // Stored before the branch, so even a deck with no costumes leaves its built selection
            // in AppealSelectData_.
            AppealSelectData_ = appealSelectData;

            // アピール情報が無い場合
            if (string.IsNullOrEmpty(deckInfo.HeadPlayerCostumeId)
                && string.IsNullOrEmpty(deckInfo.BodyPlayerCostumeId)
                && string.IsNullOrEmpty(deckInfo.FootPlayerCostumeId))
            {
                // 必ずオフにする
                apealSettingPanel_.SetActiveAutomaticParent(false);
                // All three costume ids are empty: the automatic group, the button sprite and its
                // frame are hidden, and the selection is not registered or saved.
                apealSettingButton_.Sprite_.cachedGameObject.SetActive(false);
                apealSettingButtonFlame_.cachedGameObject.SetActive(false);
            }
            else
            {
                // アピール選択データを登録
                RegistAppealSelectData(deckInfo, appealSelectData);

                // 有効にする
                apealSettingPanel_.SetActiveAutomaticParent(true);
                // Turned back on here because an earlier call for a deck without costumes may have
                // hidden them.
                apealSettingButton_.Sprite_.cachedGameObject.SetActive(true);
                // EventDelegate.Set below replaces the onClick list with this single delegate, so
                // repeated calls, including the one from the completion callback, do not stack
                // handlers.
                apealSettingButtonFlame_.cachedGameObject.SetActive(true);

                // ボタンにコールバックを設定
                EventDelegate.Set(apealSettingButton_.Button_.onClick, AppealSettingButtonDelegateMethod);
            }
        }

        /// <summary>
        /// アピール設定UI再セット(チュートリアル用)
        /// </summary>
        public void SetAppealInfoForTutorial()
        {
            // チュートリアル用のデッキIDを設定しておく
            string tutorialDeckId = "TutorialDeck";

            // とりあえずアピール選択データ生成
            List<AppealSelectData.IsCostumeData> costumeDataList = new List<AppealSelectData.IsCostumeData>();
            // Fixed tutorial choice under the deck id TutorialDeck: head and body selected, leg
            // not, auto mode off. It is shown but never passed to RegistAppealSelectData, so the
            // saved preference stays unchanged.
            costumeDataList.Add(new AppealSelectData.IsCostumeData(CostumePosition.HEAD, true));
            costumeDataList.Add(new AppealSelectData.IsCostumeData(CostumePosition.BODY, true));
            costumeDataList.Add(new AppealSelectData.IsCostumeData(CostumePosition.LEG, false));
            AppealSelectData appealSelectData = new AppealSelectData(tutorialDeckId, costumeDataList, false);

            // 設定
            apealSettingPanel_.SetDataForTutorial(
                FindData.GetMasterCostume(200000101),
                FindData.GetMasterCostume(200000102),
                FindData.GetMasterCostume(200000103),
                appealSelectData);

            // GetSelectedCostumeListInOrder later maps the selected head and body slots to
            // DeckInfo_'s own costume ids, not to the fixed master costumes drawn here.
            AppealSelectData_ = appealSelectData;

            // チュートリアルなのでアピール情報は必ず有効にしておく
            apealSettingPanel_.SetActiveAutomaticParent(true);
            // Always shown in the tutorial, even for a deck with no costumes.
            apealSettingButton_.Sprite_.cachedGameObject.SetActive(true);
            // The onClick list is then replaced with an empty one, so the button stays visible but
            // a tap opens no popup.
            apealSettingButtonFlame_.cachedGameObject.SetActive(true);

            // アピール設定ボタンのコールバックだけクリア
            apealSettingButton_.Button_.onClick = new List<EventDelegate>();
        }

        /// <summary>
        /// アピール選択設定ボタンのコールバック
        /// </summary>
        private void AppealSettingButtonDelegateMethod()
        {
            // ポップアップ音を鳴らす
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
            // Sends the deck id, the three costume ids in head, body and foot order, the current
            // selection and the completion callback. It needs DeckInfo_ and parentSlidePanel_ from
            // SetUpData; the sound plays before the dialog opens.
            parentSlidePanel_.AppealSelectPopup_.OpenDialog(this.DeckInfo_.PlayerDeckId, new string[] { this.DeckInfo_.HeadPlayerCostumeId, this.DeckInfo_.BodyPlayerCostumeId, this.DeckInfo_.FootPlayerCostumeId }, this.AppealSelectData_, this.AppealSettingCompleteDelegateMethod);
        }

        /// <summary>
        /// アピール設定が完了した際のコールバック
        /// </summary>
        /// <param name="data">アピール選択データ</param>
        private void AppealSettingCompleteDelegateMethod(AppealSelectData data)
        {
            // A null result leaves the current selection, the display and the saved data as they
            // were.
            if (data == null)
            {
                return;
            }

            // Stored first, then SetAppealInfo builds a new selection from it, redraws, replaces
            // AppealSelectData_ with that new object and saves it.
            this.AppealSelectData_ = data;

            // 再セット
            SetAppealInfo(this.DeckInfo_, data);
        }

        /// <summary>
        /// ラベルの情報からスライドするパネルのユニット名ラベル情報を設定していく
        /// </summary>
        /// <param name="deckInfo">デッキ情報</param>
        private void SetUnitNameLabel(DeckInfo deckInfo)
        {
            // A null deck clears the label instead of keeping a previous deck's name.
            if (deckInfo == null)
            {
                unitNameLabel_.text = string.Empty;
                return;
            }

            unitNameLabel_.text = deckInfo.Name;
        }

        /// <summary>
        /// 選択されたコスチュームのIDをリストで返します
        /// </summary> 
        /// <returns>選択されたコスチュームのリスト</returns>
        public List<string> GetSelectedCostumeListInOrder()
        {
            // Returns an empty list when no selection is stored yet.
            List<string> returnList = new List<string>();

            // IsSelectが立っているやつだけ返す
            if (this.AppealSelectData_ != null && this.AppealSelectData_.IsCostumeDataList_ != null)
            {
                // Order follows IsCostumeDataList_, not a fixed slot order; a default built by
                // SetData is head, body, leg. Example: head and body selected with leg not gives
                // [HeadPlayerCostumeId, BodyPlayerCostumeId].
                foreach (AppealSelectData.IsCostumeData isCosData in this.AppealSelectData_.IsCostumeDataList_)
                {
                    if (isCosData.IsSelect_)
                    {
                        string playerCostumeId = string.Empty;
                        // LEG maps to FootPlayerCostumeId, and any other position leaves the id
                        // empty so it is dropped.
                        switch (isCosData.Type_)
                        {
                            case CostumePosition.BODY:
                                playerCostumeId = this.DeckInfo_.BodyPlayerCostumeId;
                                break;
                            case CostumePosition.HEAD:
                                playerCostumeId = this.DeckInfo_.HeadPlayerCostumeId;
                                break;
                            case CostumePosition.LEG:
                                playerCostumeId = this.DeckInfo_.FootPlayerCostumeId;
                                break;
                        }

                        // A slot that is flagged selected but has no costume id is skipped, so the
                        // list can be shorter than the number of selected flags.
                        if (!string.IsNullOrEmpty(playerCostumeId))
                        {
                            returnList.Add(playerCostumeId);
                        }
                    }
                }
            }

            return returnList;
        }

        /// <summary>
        /// Serializable so its fields appear and are filled in the container's inspector. It is a
        /// plain class, not a component, and holds the three costume slots plus the auto-mode
        /// toggle. Each slot is drawn in one of three looks: white with its mark when selected,
        /// half-transparent without the mark when not selected, or half-transparent with a dash as
        /// its name when it has no costume.
        /// </summary>
        [System.Serializable]
        public class ApealSettingPanel
        {
            // 完全にオートで演出する為のボタン
            public GameObject AutomaticObjParent_;

            // 完全にオートで演出するOnのボタンのゲームオブジェクト
            public GameObject AutomaticOnObj_;

            // 完全にオートで演出するOffのボタンのゲームオブジェクト
            public GameObject AutomaticOffObj_;

            // オートのチェックを付けるための変数
            private bool checkingFlg_ = false;

            #region ____HEAD部分____
            // ヘッドの被っているかどうかの印
            public UISprite headHeaderMark_;

            // ヘッドの見た目
            public UISprite headIcon_;

            // ヘッドのスキルの名前
            public UILabel headSkillName_;

            // ヘッドのスキルの詳細
            public UILabel headSkillDetail_;
            #endregion

            #region ____BODY部分____
            // ボディの被っているかどうかの印
            public UISprite bodyHeaderMark_;

            // ボディの見た目
            public UISprite bodyIcon_;

            // ボディのスキルの名前
            public UILabel bodySkillName_;

            // ボディのスキルの詳細
            public UILabel bodySkillDetail_;
            #endregion

            #region ____FOOT部分____
            // フットの被っているかどうかの印
            public UISprite footHeaderMark_;

            // フットの見た目
            public UISprite footIcon_;

            // フットのスキルの名前
            public UILabel footSkillName_;

            // フットのスキルの詳細
            public UILabel footSkillDetail_;
            #endregion

            /// <summary>
            /// チェック状態のアクセッサ
            /// </summary>
            public bool CheckingFlg_
            {
                get
                {
                    return checkingFlg_;
                }

                // The stored flag always changes. The on and off objects switch only when both are
                // assigned, and then exactly one of them is active.
                set
                {
                    checkingFlg_ = value;
                    if (this.AutomaticOnObj_ != null
                        && this.AutomaticOffObj_ != null)
                    {
                        if (checkingFlg_)
                        {
                            Utility.Utility.ActiveObject(this.AutomaticOnObj_);
                            Utility.Utility.DeactiveObject(this.AutomaticOffObj_);
                        }
                        else
                        {
                            Utility.Utility.DeactiveObject(this.AutomaticOnObj_);
                            Utility.Utility.ActiveObject(this.AutomaticOffObj_);
                        }
                    }
                }
            }

            /// <summary>
            /// アピール設定UI全体の起動フラグセット
            /// </summary>
            /// <param name="isActive">trueならオン</param>
            public void SetActiveAutomaticParent(bool isActive)
            {
                // Shows or hides the whole automatic-mode group; SetAppealInfo passes false for
                // decks with no costumes.
                AutomaticObjParent_.SetActive(isActive);
            }

            /// <summary>
            /// アピール設定UI再セット
            /// </summary>
            /// <param name="playerDeckId">デッキ情報</param>
            /// <param name="headInfo">デッキに登録されている頭装備</param>
            /// <param name="bodyInfo">デッキに登録されている体装備</param>
            /// <param name="footInfo">デッキに登録されている足装備</param>
            /// <param name="currentData">現在のアピール選択データ</param>
            /// <returns>アピール選択データ</returns>
            public AppealSelectData SetData(string playerDeckId, PlayerCostumeInfo headInfo, PlayerCostumeInfo bodyInfo, PlayerCostumeInfo footInfo, AppealSelectData currentData)
            {
                // 入力がnullの場合は装備登録のあるものから最大2つを有効にしておく
                AppealSelectData appealSelectData;
                // Default when no saved selection exists: slots with a costume are selected in
                // head, body, leg order until two are chosen. For example, all three present
                // selects head and body but not leg; only body and leg present selects both; only
                // head present selects just head.
                if (currentData == null)
                {
                    AppealSelectData.IsCostumeData headData = new AppealSelectData.IsCostumeData(CostumePosition.HEAD, false);
                    AppealSelectData.IsCostumeData bodyData = new AppealSelectData.IsCostumeData(CostumePosition.BODY, false);
                    AppealSelectData.IsCostumeData footData = new AppealSelectData.IsCostumeData(CostumePosition.LEG, false);

                    // Number of selections still allowed; each slot marked below uses one, so at
                    // most two end up selected.
                    int invalidCheckCount = 2;

                    // 装備登録があったらそれは有効
                    if (headInfo != null && invalidCheckCount > 0)
                    {
                        headData.IsSelect_ = true;
                        invalidCheckCount--;
                    }

                    if (bodyInfo != null && invalidCheckCount > 0)
                    {
                        bodyData.IsSelect_ = true;
                        invalidCheckCount--;
                    }

                    if (footInfo != null && invalidCheckCount > 0)
                    {
                        footData.IsSelect_ = true;
                        invalidCheckCount--;
                    }

                    // A fresh selection starts with auto mode off and lists its entries in head,
                    // body, leg order.
                    appealSelectData = new AppealSelectData(
                        playerDeckId,
                        new List<AppealSelectData.IsCostumeData>() { headData, bodyData, footData },
                        false);
                }
                else
                {
                    // A new AppealSelectData is built from currentData. This new object is what
                    // the slot code below changes and what is returned.
                    appealSelectData = new AppealSelectData(currentData);
                }

                // ヘッド装備が有効
                if (headInfo != null)
                {
                    // A present costume shows its master name and effect text; the slot's look
                    // then follows the selection flag.
                    headSkillName_.text = headInfo.MasterCostume.Name;
                    headSkillDetail_.text = headInfo.MasterBlowSkill.GetEffectText(false, false);

                    // The found entry is only read here. A present costume never changes its flag,
                    // so the saved choice decides the look.
                    AppealSelectData.IsCostumeData isSelectCostumeHeadData = appealSelectData.FindIsCostumeDataList(CostumePosition.HEAD);
                    if (isSelectCostumeHeadData.IsSelect_ == false)
                    {
                        headHeaderMark_.cachedGameObject.SetActive(false);
                        // Unselected: the header mark is hidden and the icon, name and detail are
                        // drawn at half alpha.
                        headIcon_.color = new Color(1f, 1f, 1f, 0.5f);
                        headSkillName_.color = new Color(1f, 1f, 1f, 0.5f);
                        headSkillDetail_.color = new Color(1f, 1f, 1f, 0.5f);
                    }
                    else
                    {
                        headHeaderMark_.cachedGameObject.SetActive(true);
                        headIcon_.color = Color.white;
                        headSkillName_.color = Color.white;
                        headSkillDetail_.color = Color.white;
                    }
                }
                else
                {
                    // No head costume: drawn dimmed with a dash name and empty detail, and the
                    // flag is forced off so a saved choice cannot keep an empty slot selected.
                    headIcon_.color = new Color(1f, 1f, 1f, 0.5f);
                    headHeaderMark_.cachedGameObject.SetActive(false);
                    headSkillName_.color = new Color(1f, 1f, 1f, 0.5f);
                    headSkillName_.text = "－";
                    headSkillDetail_.text = string.Empty;

                    // -1 means the list has no HEAD entry, and then there is nothing to clear.
                    int headListPos = appealSelectData.GetIndexIsCostumeDataList(CostumePosition.HEAD);
                    if (headListPos != -1)
                    {
                        // Read, change, then write back into the same list slot. The write-back
                        // keeps the cleared flag in the list even if the entry type is a value
                        // type.
                        AppealSelectData.IsCostumeData targetIsSelectHead = appealSelectData.IsCostumeDataList_[headListPos];
                        targetIsSelectHead.IsSelect_ = false;
                        appealSelectData.IsCostumeDataList_[headListPos] = targetIsSelectHead;
                    }
                }

                // ボディ装備が有効
                if (bodyInfo != null)
                {
                    bodySkillName_.text = bodyInfo.MasterCostume.Name;
                    bodySkillDetail_.text = bodyInfo.MasterBlowSkill.GetEffectText(false, false);

                    AppealSelectData.IsCostumeData isSelectCostumeBodyData = appealSelectData.FindIsCostumeDataList(CostumePosition.BODY);
                    if (isSelectCostumeBodyData.IsSelect_ == false)
                    {
                        bodyHeaderMark_.cachedGameObject.SetActive(false);
                        bodyIcon_.color = new Color(1f, 1f, 1f, 0.5f);
                        bodySkillName_.color = new Color(1f, 1f, 1f, 0.5f);
                        bodySkillDetail_.color = new Color(1f, 1f, 1f, 0.5f);
                    }
                    else
                    {
                        bodyHeaderMark_.cachedGameObject.SetActive(true);
                        bodyIcon_.color = Color.white;
                        bodySkillName_.color = Color.white;
                        bodySkillDetail_.color = Color.white;
                    }
                }
                else
                {
                    bodyHeaderMark_.cachedGameObject.SetActive(false);
                    bodyIcon_.color = new Color(1f, 1f, 1f, 0.5f);
                    bodySkillName_.color = new Color(1f, 1f, 1f, 0.5f);
                    bodySkillName_.text = "－";
                    bodySkillDetail_.text = string.Empty;

                    // Same clearing for the body slot: find its position, turn the flag off and
                    // store the entry back.
                    int bodyListPos = appealSelectData.GetIndexIsCostumeDataList(CostumePosition.BODY);
                    if (bodyListPos != -1)
                    {
                        AppealSelectData.IsCostumeData targetIsSelectHead = appealSelectData.IsCostumeDataList_[bodyListPos];
                        targetIsSelectHead.IsSelect_ = false;
                        appealSelectData.IsCostumeDataList_[bodyListPos] = targetIsSelectHead;
                    }
                }

                // フット装備が有効
                if (footInfo != null)
                {
                    footSkillName_.text = footInfo.MasterCostume.Name;
                    footSkillDetail_.text = footInfo.MasterBlowSkill.GetEffectText(false, false);
                    AppealSelectData.IsCostumeData isSelectCostumeFootData = appealSelectData.FindIsCostumeDataList(CostumePosition.LEG);

                    if (isSelectCostumeFootData.IsSelect_ == false)
                    {
                        footHeaderMark_.cachedGameObject.SetActive(false);
                        footIcon_.color = new Color(1f, 1f, 1f, 0.5f);
                        footSkillName_.color = new Color(1f, 1f, 1f, 0.5f);
                        footSkillDetail_.color = new Color(1f, 1f, 1f, 0.5f);
                    }
                    else
                    {
                        footHeaderMark_.cachedGameObject.SetActive(true);
                        footIcon_.color = Color.white;
                        footSkillName_.color = Color.white;
                        footSkillDetail_.color = Color.white;
                    }
                }
                else
                {
                    footHeaderMark_.cachedGameObject.SetActive(false);
                    footIcon_.color = new Color(1f, 1f, 1f, 0.5f);
                    footSkillName_.color = new Color(1f, 1f, 1f, 0.5f);
                    footSkillName_.text = "－";
                    footSkillDetail_.text = string.Empty;

                    // Same clearing for the leg slot, which uses CostumePosition.LEG.
                    int footListPos = appealSelectData.GetIndexIsCostumeDataList(CostumePosition.LEG);
                    if (footListPos != -1)
                    {
                        AppealSelectData.IsCostumeData targetIsSelectHead = appealSelectData.IsCostumeDataList_[footListPos];
                        targetIsSelectHead.IsSelect_ = false;
                        appealSelectData.IsCostumeDataList_[footListPos] = targetIsSelectHead;
                    }
                }

                // The toggle follows the selection's auto flag, and the CheckingFlg_ setter
                // switches the on and off objects to match.
                CheckingFlg_ = appealSelectData.IsAutoMode_;

                // The caller stores this return value, with any empty slots already deselected.
                return appealSelectData;
            }

            /// <summary>
            /// アピール設定UI再セット(チュートリアル用)
            /// </summary>
            /// <param name="headCostume">ヘッドコスチューム</param>
            /// <param name="bodyCostume">ボディコスチューム</param>
            /// <param name="footCostume">フットコスチューム</param>
            /// <param name="currentData">現在のアピール選択データ</param>
            public void SetDataForTutorial(MasterCostume headCostume, MasterCostume bodyCostume, MasterCostume footCostume, AppealSelectData currentData)
            {
                // ヘッド装備が有効
                if (headCostume != null)
                {
                    // Uses the same three looks as SetData, but the effect text comes from
                    // GetMasterBlowSkill with 1. currentData is neither copied nor changed, so
                    // empty slots are only drawn dimmed and their flags stay as given.
                    headSkillName_.text = headCostume.Name;
                    headSkillDetail_.text = FindData.GetMasterBlowSkill(headCostume, 1).GetEffectText(false, false);

                    // currentData must have entries for every present slot;
                    // SetAppealInfoForTutorial passes one with all three positions.
                    AppealSelectData.IsCostumeData isSelectCostumeHeadData = currentData.FindIsCostumeDataList(CostumePosition.HEAD);
                    if (isSelectCostumeHeadData.IsSelect_ == false)
                    {
                        headHeaderMark_.cachedGameObject.SetActive(false);
                        headIcon_.color = new Color(1f, 1f, 1f, 0.5f);
                        headSkillName_.color = new Color(1f, 1f, 1f, 0.5f);
                        headSkillDetail_.color = new Color(1f, 1f, 1f, 0.5f);
                    }
                    else
                    {
                        headHeaderMark_.cachedGameObject.SetActive(true);
                        headIcon_.color = Color.white;
                        headSkillName_.color = Color.white;
                        headSkillDetail_.color = Color.white;
                    }
                }
                else
                {
                    headIcon_.color = new Color(1f, 1f, 1f, 0.5f);
                    headHeaderMark_.cachedGameObject.SetActive(false);
                    headSkillName_.color = new Color(1f, 1f, 1f, 0.5f);
                    headSkillName_.text = "－";
                    headSkillDetail_.text = string.Empty;
                }

                // ボディ装備が有効
                if (bodyCostume != null)
                {
                    bodySkillName_.text = bodyCostume.Name;
                    // Body slot follows the same rules as the head slot above.
                    bodySkillDetail_.text =  FindData.GetMasterBlowSkill(bodyCostume, 1).GetEffectText(false, false);

                    AppealSelectData.IsCostumeData isSelectCostumeBodyData = currentData.FindIsCostumeDataList(CostumePosition.BODY);
                    if (isSelectCostumeBodyData.IsSelect_ == false)
                    {
                        bodyHeaderMark_.cachedGameObject.SetActive(false);
                        bodyIcon_.color = new Color(1f, 1f, 1f, 0.5f);
                        bodySkillName_.color = new Color(1f, 1f, 1f, 0.5f);
                        bodySkillDetail_.color = new Color(1f, 1f, 1f, 0.5f);
                    }
                    else
                    {
                        bodyHeaderMark_.cachedGameObject.SetActive(true);
                        bodyIcon_.color = Color.white;
                        bodySkillName_.color = Color.white;
                        bodySkillDetail_.color = Color.white;
                    }
                }
                else
                {
                    bodyHeaderMark_.cachedGameObject.SetActive(false);
                    bodyIcon_.color = new Color(1f, 1f, 1f, 0.5f);
                    bodySkillName_.color = new Color(1f, 1f, 1f, 0.5f);
                    bodySkillName_.text = "－";
                    bodySkillDetail_.text = string.Empty;
                }

                // フット装備が有効
                if (footCostume != null)
                {
                    footSkillName_.text = footCostume.Name;
                    // Foot slot looks up CostumePosition.LEG in the selection, matching how
                    // SetData names it.
                    footSkillDetail_.text = FindData.GetMasterBlowSkill(footCostume, 1).GetEffectText(false, false);

                    AppealSelectData.IsCostumeData isSelectCostumeFootData = currentData.FindIsCostumeDataList(CostumePosition.LEG);

                    if (isSelectCostumeFootData.IsSelect_ == false)
                    {
                        footHeaderMark_.cachedGameObject.SetActive(false);
                        footIcon_.color = new Color(1f, 1f, 1f, 0.5f);
                        footSkillName_.color = new Color(1f, 1f, 1f, 0.5f);
                        footSkillDetail_.color = new Color(1f, 1f, 1f, 0.5f);
                    }
                    else
                    {
                        footHeaderMark_.cachedGameObject.SetActive(true);
                        footIcon_.color = Color.white;
                        footSkillName_.color = Color.white;
                        footSkillDetail_.color = Color.white;
                    }
                }
                else
                {
                    footHeaderMark_.cachedGameObject.SetActive(false);
                    footIcon_.color = new Color(1f, 1f, 1f, 0.5f);
                    footSkillName_.color = new Color(1f, 1f, 1f, 0.5f);
                    footSkillName_.text = "－";
                    footSkillDetail_.text = string.Empty;
                }

                // Auto mode comes straight from currentData, which is off for the tutorial
                // selection.
                CheckingFlg_ = currentData.IsAutoMode_;
            }
        }
    }
}
