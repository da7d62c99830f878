/*
 * Lets the player choose up to ten material cards to feed into a base card picked earlier, and
 * shows the experience gained, the resulting level and the Gal the lesson needs. The selection is
 * held in materialIconList_. It is copied from GirlLessonData_.MaterialGirlList_ when the display
 * activates and written back when the player decides. The shared drag panel drives the display
 * through NormalTapAction, LongTapAction, UpdateCell and UpdatePanel. Each change to the list is
 * followed by the same refresh chain: icon numbers, remaining count, buttons, experience, then
 * required Gal. OnAwake must have found the scene and panel before any of this runs.
 */
using UnityEngine;
using Valdezo.Scene.CommonUI;
using Valdezo.ScrollView;
using Valdezo.Utility;
using Valdezo.Data;
using Valdezo.Effect;
using System.Collections;
using System.Collections.Generic;

namespace Valdezo.Scene.Home.Girls.Lesson
{
    public class LessonMaterialSelectDisplay : DisplayBase
    {
        /// <summary>
        /// 選択可能な経験値合成女の数
        /// </summary>
        const int MaxPartnerNumber_ = 10;

        /// <summary>
        /// Found in OnAwake from the nearest GirlsScene parent; the drag panel is taken from its
        /// scroll view.
        /// </summary>
        GirlsScene displayManager_;

        AllGirlIconDragPanel dragPanel_;

        [SerializeField] UILabel countLabel_; // 経験値合成女の残り選択可能数
        [SerializeField] MaterialGirlIcon baseGirlIcon_; //経験値を入れられる女
        [SerializeField] UILabel acquisitionExp_; //合成することで得る経験値
        [SerializeField] UILabel currentLevel_; //合成前のレベル
        [SerializeField] UILabel resultLevel_; //合成後のレベル
        [SerializeField] UIButton decitionButton_; //決定ボタン
        [SerializeField] UILabel decitionLabel1_; //決定ボタンラベル
        [SerializeField] UILabel decitionLabel2_; //決定ボタンラベル
        [SerializeField] UILabel decitionLabel3_; //決定ボタンラベル
        [SerializeField] UIButton clearButton_; //クリアボタン
        [SerializeField] UILabel clearLabel_; //クリアボタンのラベル
        [SerializeField] UILabel emptyMessage_;

        /// <summary>
        /// True while a detail popup opened by a long tap is showing, so normal taps are ignored;
        /// the popup's close callback clears it.
        /// </summary>
        bool isTapCancel_;

        /// <summary>
        /// Order matters: a card's index here is the number drawn on its icon, and cards are
        /// appended in tap order.
        /// </summary>
        List<PlayerCardInfo> materialIconList_;

        protected override GameManager.Displays Displays_ { get { return GameManager.Displays.GirlsLessonMaterialSelect; } }

        protected override void OnAwake()
        {
            displayManager_ = NGUITools.FindInParents<GirlsScene>(gameObject);
            if (displayManager_ != null) dragPanel_ = displayManager_.ScrollView_.AllGirlIconDragPanel_;
        }

        void NormalTapAction(AllGirlIconCell cell)
        {
            // Taps on hidden (unusable) cells, on inactive cells and during an open popup are
            // ignored.
            if (CheckOfHideCell(cell) || !cell.gameObject.activeSelf || isTapCancel_) return;

            var tappingCardInfo = cell.PlayerCardInfo_;
            //リストが空でなければ、リストの中にすでにcellが入っているかを判定
            for (int i = 0; i < materialIconList_.Count; i++)
            {
                // Tapping an already selected card deselects it, matched by PlayerCardId; the cost
                // is then recomputed for the smaller list, e.g. 3 selected becomes
                // GetNextRequireGal(2).
                if (tappingCardInfo.CardInfo.PlayerCardId == materialIconList_[i].CardInfo.PlayerCardId)
                {//リストにすでに入っている女がセルをタップしたら
                    MainSoundManager.Instance_.PlaySE(SeConst.Selection);
                    materialIconList_.RemoveAt(i);
                    HideSelectIcon(cell);
                    UpdateSelectNumber();
                    UpdateCountLabel();
                    UpdateButtons();
                    UpdateAcquisitionExp();
                    UpdateRequireGal(GetNextRequireGal(materialIconList_.Count));
                    return;
                }
            }

            //リストにこれから入れようとする女がいなければ
            int requireGal = GetNextRequireGal(materialIconList_.Count + 1);
            // The check uses the cost as if this card were already added: with Upgrade_money 100
            // and 2 selected, 300 is needed, compared against the player's GalCount.
            int playerGalCount = DataManager.PlayerData.PlayerInfo.GalCount;
            // When ten are already chosen, tapping an unselected card does nothing and gives no
            // feedback.
            if (materialIconList_.Count < MaxPartnerNumber_)
            {//リストにまだ枠が空いていたら
                if (requireGal <= playerGalCount)
                {
                    MainSoundManager.Instance_.PlaySE(SeConst.Selection);
                    materialIconList_.Add(tappingCardInfo);
                    ShowSelectIcon(cell);
                    UpdateSelectNumber();
                    UpdateCountLabel();
                    UpdateButtons();
                    UpdateAcquisitionExp();
                    UpdateRequireGal(requireGal);
                }
                else
                {
                    // Not enough Gal: the cell plays its shortage animation and the list is left
                    // unchanged.
                    cell.StartShortageMonayAnimation();
                }
            }
        }
        void LongTapAction(AllGirlIconCell cell)
        {
            if (cell.PlayerCardInfo_ == null || !cell.gameObject.activeSelf) return;

            // The close callback re-enables taps and refreshes the panel, so cells reflect any
            // change made while the popup was open.
            CommonUIManager.Instance_.DetailPopUp_.OpenGirlDetailPopup(cell.PlayerCardInfo_, () =>
            {
                isTapCancel_ = false;
                dragPanel_.UpdatePanel();
            });
            isTapCancel_ = true;
            // The flag is set after opening the popup, and the panel is told the press has ended.
            dragPanel_.OnPress(false);
        }

        // 終了
        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }
        public override IEnumerator OnDeactivateComplete()
        {
            // Hides the player info and the panel, and clears selection marks left on the cells.
            displayManager_.GirlsPlayerInfo_.Deactivate();
            dragPanel_.PanelDeactivate();
            HideAllSelectIcon();
            yield break;
        }

        // 開始
        public override IEnumerator OnActivateStart()
        {
            // The candidates are every player card except the base card itself.
            List<PlayerCardInfo> materialCardList = new List<PlayerCardInfo>(GetMaterialCardList());
            // A copy, so taps here do not change the stored list until OnDecisionPartnerButton
            // writes it back.
            materialIconList_ = new List<PlayerCardInfo>(GirlsScene.girlsData.GirlLessonData_.MaterialGirlList_);

            displayManager_.GirlsPlayerInfo_.Activate(true, true, false, true);
            displayManager_.GirlsPlayerInfo_.UpdateGirlsPlayerInfo(materialCardList.Count);

            // The cell and panel callbacks are registered before PanelActivate builds the cells.
            dragPanel_.SetActions(UpdateCell, UpdatePanel);
            dragPanel_.PanelActivate(400, materialCardList, NormalTapAction, LongTapAction, SortDisplay.GirlsLessonMaterialSelect, ScrollViewConst.ScrollBarShowGirlIconMinGirlPowerUpMaterial, true);

            SetBaseGirlIcon();
            UpdateCountLabel();
            UpdateButtons();
            // Shows the base card's level before the lesson; the level after it is set by
            // UpdateAcquisitionExp.
            currentLevel_.text = GirlsScene.girlsData.GirlLessonData_.BaseGirl_.CardInfo.Level.ToString();
            UpdateAcquisitionExp();

            yield break;
        }
        public override IEnumerator OnActivateComplete()
        {
            // Uses the panel's sorted list count, so a filter that leaves nothing shows the empty
            // message.
            EmptyMessageActivate(dragPanel_.GirlSortList_.Count);

            dragPanel_.SetDragIfFits();

            yield break;
        }

        /// <summary>
        /// Cost grows linearly with count: 4 materials at Upgrade_money 50 give 200, and 0
        /// materials give 0.
        /// </summary>
        int GetNextRequireGal(int girlCount)
        {
            //次に重ねる女を加える場合(数値代入後)の消費ゲル。
            //計算状態によって、後で重ねる女を加えた場合にかかるゲルを表示する。
            return (girlCount) * GirlsScene.girlsData.GirlLessonData_.BaseGirl_.MasterCardLevel.Upgrade_money;
        }
        List<PlayerCardInfo> GetMaterialCardList()
        {
            List<PlayerCardInfo> resultCardList = new List<PlayerCardInfo>();
            List<PlayerCardInfo> allCardList = DataManager.PlayerData.CardList;
            for (int i = 0; i < allCardList.Count; i++)
            {
                // Skips the base card by PlayerCardId so it cannot be fed into itself.
                if (allCardList[i].CardInfo.PlayerCardId == GirlsScene.girlsData.GirlLessonData_.BaseGirl_.CardInfo.PlayerCardId) continue;
                resultCardList.Add(allCardList[i]);
            }

            return resultCardList;
        }
        void SetBaseGirlIcon()
        {
            PlayerCardInfo cardInfo = GirlsScene.girlsData.GirlLessonData_.BaseGirl_;

            baseGirlIcon_.PlayerCardInfo_ = cardInfo;

            // 経験値を入れられる女のアイコンにアクションを登録
            MaterialGirlIconBuilder.SetIconInformation(baseGirlIcon_, false, false, null, OnPartnerLongTap, null, false, true);
        }
        void UpdateButtons()
        {
            // With nothing selected, decide and clear are disabled and their labels and the count
            // turn gray; otherwise all turn white.
            if (materialIconList_.Count == 0)
            {
                decitionButton_.isEnabled = false;
                countLabel_.color = Color.gray;
                decitionLabel1_.color = Color.gray;
                decitionLabel2_.color = Color.gray;
                decitionLabel3_.color = Color.gray;
                clearButton_.isEnabled = false;
                clearLabel_.color = Color.gray;
            }
            else
            {
                decitionButton_.isEnabled = true;
                countLabel_.color = Color.white;
                decitionLabel1_.color = Color.white;
                decitionLabel2_.color = Color.white;
                decitionLabel3_.color = Color.white;
                clearButton_.isEnabled = true;
                clearLabel_.color = Color.white;
            }
        }
        void UpdateCell(AllGirlIconCell cell)
        {
            // Unusable cards show the select sprite without a number, which greys them out;
            // ResetGrayOut relies on this and leaves such cells alone.
            if (CheckOfHideCell(cell))
            {
                // 使用不可能
                cell.SelectNumberSprite_.gameObject.SetActive(false);
                cell.SelectSprite_.gameObject.SetActive(true);
                return;
            }

            // すでに選択されているかチェック
            for (int i = 0; i < materialIconList_.Count; i++)
            {
                // A selected card shows both sprites, numbered by its index in the selection.
                if (materialIconList_[i].CardInfo.PlayerCardId
                    == cell.PlayerCardInfo_.CardInfo.PlayerCardId)
                {
                    ShowSelectIcon(cell);
                    SetSelectNumber(cell, i);
                    return;
                }
            }

            HideSelectIcon(cell);
        }
        /// <summary>
        /// Drops selected cards that have become the lead card or protected. It refreshes the
        /// display only when at least one was removed.
        /// </summary>
        void CheckStillSelectable()
        {
            bool anyHidden = false;

            for (int i = 0; i < materialIconList_.Count; i++)
            {
                if (materialIconList_[i].CardInfo.PlayerCardId == DataManager.PlayerData.PlayerInfo.LeadPlayerCardId
                    || materialIconList_[i].CardInfo.ProtectFlg == 1)
                {
                    materialIconList_.RemoveAt(i);
                    // Stepping back keeps the loop on the element that shifted into the removed
                    // slot.
                    i--;
                    anyHidden = true;
                }
            }

            if (!anyHidden) return;

            HideAllSelectIcon();
            UpdateSelectNumber();
            UpdateCountLabel();
            UpdateButtons();
            UpdateAcquisitionExp();
            UpdateRequireGal(GetNextRequireGal(materialIconList_.Count));
        }
        /// <summary>
        /// Panel callback given the current icon count. It refreshes the player info, prunes cards
        /// that are no longer selectable, then toggles the empty message.
        /// </summary>
        void UpdatePanel(int iconCount)
        {
            displayManager_.GirlsPlayerInfo_.UpdateGirlsPlayerInfo(iconCount);
            CheckStillSelectable();
            EmptyMessageActivate(iconCount);
        }
        void EmptyMessageActivate(int girlCount)
        {
            if (girlCount == 0)
            {
                // Zero icons shows the filter message, on the parent object that holds the label.
                emptyMessage_.text = Localization.Get("GirlsEmptyMessage_Filter");
                emptyMessage_.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                emptyMessage_.transform.parent.gameObject.SetActive(false);
            }
        }
        void UpdateAcquisitionExp()
        {
            GirlsUtility girlUtility = new GirlsUtility();
            GirlLessonData lessonData = GirlsScene.girlsData.GirlLessonData_;
            // Total experience comes from the base card and all chosen materials, and the
            // predicted level comes from that total.
            int totalExp = girlUtility.GetTotalExp(lessonData.BaseGirl_, materialIconList_);
            int resultLevel = girlUtility.GetResultLevelOfPowerUp(lessonData.BaseGirl_, totalExp);
            string resultLevelStr = resultLevel.ToString();
            if (lessonData.BaseGirl_.CardInfo.Level < resultLevel)
            {
                // A level gain is wrapped in NGUI yellow color markup, e.g. level 5 rising to 7
                // shows "[FFFF00]7[-]".
                resultLevelStr = "[FFFF00]" + resultLevel.ToString() + "[-]";
            }
            acquisitionExp_.text = totalExp.ToString();
            resultLevel_.text = resultLevelStr;
        }
        void UpdateRequireGal(int requireGal)
        {
            // Stored in the shared lesson data as well as shown in the player info.
            GirlsScene.girlsData.GirlLessonData_.RequireGal_ = requireGal;
            displayManager_.GirlsPlayerInfo_.SetGeneralGal(requireGal);
        }
        void UpdateCountLabel()
        {
            int remainingCount = MaxPartnerNumber_ - materialIconList_.Count;
            countLabel_.text = remainingCount.ToString();
        }
        void UpdateSelectNumber()
        {
            // Renumbers the marked cells by their current list index. After the middle one of
            // three is removed, the old index 2 shows as 1.
            foreach (var cellGroup in dragPanel_.CellGroupList_)
            {
                foreach (var cell in cellGroup)
                {
                    // Skips empty cells and cells whose select sprite is off.
                    if (cell.PlayerCardInfo_ == null || !cell.SelectSprite_.gameObject.activeSelf) continue;

                    // すでに選択されているかチェック
                    for (int i = 0; i < materialIconList_.Count; i++)
                    {
                        if (cell.PlayerCardInfo_.CardInfo.PlayerCardId ==
                            materialIconList_[i].CardInfo.PlayerCardId)
                        {
                            SetSelectNumber(cell, i);
                        }
                    }
                }
            }
        }

        bool CheckOfHideCell(AllGirlIconCell cell)
        {
            // ロック中のカードなら弾く
            if (cell.PlayerCardInfo_.CardInfo.ProtectFlg == 1
                || cell.PlayerCardInfo_.UseDeck
                || cell.PlayerCardInfo_.CardInfo.PlayerCardId == DataManager.PlayerData.PlayerInfo.LeadPlayerCardId)
            {
                return true;
            }
            // Type 3 cards are allowed only when CheckSkillUpCard accepts them.
            if (cell.PlayerCardInfo_.MasterCard.Type == 3
             && !CheckSkillUpCard(cell.PlayerCardInfo_))
            {
                return true;
            }

            PlayerCardInfo baseCard = GirlsScene.girlsData.GirlLessonData_.BaseGirl_;

            //最大レベルの女は、seriesが違えば表示しない。
            if (baseCard.CardInfo.Level == baseCard.MasterCard.Level_end
             && baseCard.MasterCard.Group_id != cell.PlayerCardInfo_.MasterCard.Group_id
             && cell.PlayerCardInfo_.MasterCard.Type != 3) { return true; }

            return false;
        }

        bool CheckSkillUpCard(PlayerCardInfo card)
        {
            PlayerCardInfo baseGirl = GirlsScene.girlsData.GirlLessonData_.BaseGirl_;
            // The card must share the base card's Category.
            if (card.MasterCard.Category != baseGirl.MasterCard.Category) return false;

            int baseRarity = 0;
            // The reference rarity is that of the master card whose Card_id equals the base card's
            // Group_id.
            foreach (var masterCard in DataManager.MasterData.MasterCard)
            {
                if (baseGirl.MasterCard.Group_id == masterCard.Card_id)
                {
                    baseRarity = masterCard.Rarity;
                    break;
                }
            }
            // Without a match the rarity stays 0 and the card is rejected; otherwise the card's
            // rarity must equal it exactly.
            if (baseRarity != card.MasterCard.Rarity || baseRarity == 0) return false;

            return true;
        }

        void SetSelectNumber(AllGirlIconCell cell, int index)
        {
            // Numbers start at 0, so the first selected card uses sprite "CountIconPink_0".
            cell.SelectNumberSprite_.spriteName = "CountIconPink_" + index;
            cell.SelectNumberSprite_.MakePixelPerfect();
        }

        void ShowSelectIcon(AllGirlIconCell cell)
        {
            cell.SelectSprite_.gameObject.SetActive(true);
            cell.SelectNumberSprite_.gameObject.SetActive(true);
        }

        void HideSelectIcon(AllGirlIconCell cell)
        {
            cell.SelectSprite_.gameObject.SetActive(false);
            cell.SelectNumberSprite_.gameObject.SetActive(false);
        }

        void HideAllSelectIcon()
        {
            // Unlike ResetGrayOut, this also clears the grey-out marker on unusable cells.
            foreach (var cellGroup in dragPanel_.CellGroupList_)
            {
                foreach (var cell in cellGroup)
                {
                    if (cell.PlayerCardInfo_ == null) continue;

                    // 使用中のアイコンを消す
                    if (cell.SelectSprite_.gameObject.activeSelf)
                    {
                        HideSelectIcon(cell);
                    }
                }
            }
        }
        
        /// <summary>
        /// 選ばれなかったアイコンのグレーアウトを元に戻す
        /// </summary>
        void ResetGrayOut()
        {
            foreach (var cellGroup in dragPanel_.CellGroupList_)
            {
                foreach (var cell in cellGroup)
                {
                    // 空のアイコンは処理しない
                    if (cell.PlayerCardInfo_ == null) continue;
                    // Only usable cells are cleared, so unusable ones keep their grey-out marker.
                    if (CheckOfHideCell(cell)) continue;

                    HideSelectIcon(cell);
                }
            }
        }

        void OnPartnerLongTap(MaterialGirlIcon icon)
        {
            if (icon == null) return;

            CommonUIManager.Instance_.DetailPopUp_.OpenGirlDetailPopup(icon.PlayerCardInfo_);
        }

        public void OnDecisionPartnerButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // The list itself is stored, not a copy, so the lesson data and this display share it
            // until the next activation copies it again.
            GirlsScene.girlsData.GirlLessonData_.MaterialGirlList_ = materialIconList_;
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsLessonInfo);
        }

        public void OnResetPartnerButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Cancel);

            materialIconList_.Clear();

            // With the list empty this sets the required Gal to 0 in the lesson data and the
            // display.
            UpdateRequireGal(GetNextRequireGal(materialIconList_.Count));

            displayManager_.GirlsPlayerInfo_.SetGeneralGal(0);

            // Clears selection marks on usable cells before the labels and buttons are refreshed
            // for the empty list.
            ResetGrayOut();
            UpdateCountLabel();
            UpdateButtons();
            UpdateAcquisitionExp();
        }
    }
}
