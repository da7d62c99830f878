/*
 * Shows the decks held in FormUnitScene.tempDeckData as a single row of sliding boards, one board
 * per deck at point (index, 0). SetUp copies the temporary deck list into dataList, opens the
 * panel at TargetDeckIndex_ and sets the arrow buttons; the base layout then calls SetUpRow for
 * each board to fill its labels and icons. Swipes on icons and the arrow buttons go through
 * IfPossibleSlide into OnSlide, which moves the stored target deck index and reports the move to
 * OnSlideAction_. Taps on girl and costume icons set the target slot and move to a selection
 * screen, and long taps open detail popups. While a girl detail popup is open,
 * isEnableSwipeAction_ blocks girl-icon swipes until the popup's close callback restores it.
 */
using UnityEngine;
using System.Collections.Generic;

using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Scene.Common.UI.SlidePanel;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Costume;
using Valdezo.Scene.Home.Girls;
using Valdezo.Utility;

namespace Valdezo.Scene.FormUnit
{
    /// <summary>
    /// FormUnitSlidePanel
    /// デック一覧のスライドパネルの部品です
    /// </summary>
    public class FormUnitSlidePanel : SlidePanelDataLayout<DeckDetailSlideBoard, FormUnitSlidePanel.FormUnitSlideData>
    {
        /// <summary>
        /// One page of the panel: a deck plus its grid point. deckData may be null, and SetUpRow
        /// then draws the page as an empty board through CleanUpRow.
        /// </summary>
        public class FormUnitSlideData : SlidePanelData
        {
            public PlayerDeckInfo deckData;

            /// <summary>
            /// SetUp passes the deck's list index as x and always 0 as y, so every page sits on one
            /// row and point.x equals the deck index.
            /// </summary>
            public FormUnitSlideData(PlayerDeckInfo deckData, int x, int y)
            {
                this.deckData = deckData;
                point.x = x;
                point.y = y;
            }
        }

        [SerializeField]
        private UIButton leftArrowButton_;

        [SerializeField]
        private UIButton rightArrowButton_;

        /// <summary>
        /// Shared key for the head, body and leg appeal labels whenever no costume skill text can
        /// be resolved.
        /// </summary>
        private static readonly string LOCALIZATION_NO_APPEAL_FORMAT_KEY = "Appeal_Have_Nothing";

        /// <summary>
        /// スワイプ可能の制御フラグ
        /// true: スワイプ可能
        /// false:スワイプ不可能
        /// </summary>
        private bool isEnableSwipeAction_;

        /// <summary>
        /// Single listener called at the end of every OnSlide. The argument is true only for a
        /// RIGHT slide, which goes through tempDeckData.MoveLeft, and false otherwise.
        /// </summary>
        private System.Action<bool> OnSlideAction_;

        /// <summary>
        /// Empty on purpose: the panel is set up in Start, after base.Start.
        /// </summary>
        private void Awake()
        {
        }

        protected override void Start()
        {
            base.Start();
            // The flag is set before SetUp builds the boards, so girl-icon swipes work from the
            // first render.
            isEnableSwipeAction_ = true;
            SetUp();
        }

        public void SetUp()
        {
            // The deck list is copied, not the decks in it. The loop below then counts a fixed
            // snapshot even if the scene's list changes while it runs.
            var list = new List<PlayerDeckInfo>(FormUnitScene.tempDeckData.temporaryDeckList);
            // The same index sets both the starting page and the arrows. With 5 decks and index 2,
            // the panel opens at (2, 0) and both arrows show.
            var index = FormUnitScene.tempDeckData.TargetDeckIndex_;

            // dataListを再生成
            dataList.Clear();
            // Every list entry gets a page, null decks included, so the page count always equals
            // the list count and page x matches deck x.
            for (int i = 0; i < list.Count; i++)
                dataList.Add(new FormUnitSlideData(list[i], i, 0));

            // dataList is rebuilt in place before SetData, so the base layout receives the same
            // list object each time.
            SetData(dataList, new Point(index, 0));

            // The arrows follow the stored target index, the same source that OnSlide uses after a
            // move.
            UpdateArrowButton(index);
        }

        /// <summary>
        /// 表示済みの場合にリセットする
        /// </summary>
        public void CheckAndUpdate()
        {
            // An empty container list means the boards have not been built yet. In that case
            // Start's own SetUp call does the first build, so nothing is rebuilt here.
            if (this.containerList.Count == 0)
            {
                return;
            }

            SetUp();
        }

        /// <summary>
        /// 現在表示中のデータの情報を更新する
        /// </summary>
        private void SetUpCurrentData()
        {
            // The replacement data comes from the scene's target deck, but the page it overwrites
            // is found from currentPoint. The two are expected to point at the same deck.
            var deckData = FormUnitScene.tempDeckData.GetTargetDeckData();
            var data = getDataByPointFitData(currentPoint);
            // Both sides must resolve. After replacing the page's deck, ReRender redraws it, which
            // goes back through SetUpRow.
            if (deckData != null && data != null)
            {
                data.deckData = deckData;
                ReRender();
            }
        }

        /// <summary>
        /// Replaces any earlier callback, so only the last caller is notified of slides.
        /// </summary>
        public void SetOnSlideAction(System.Action<bool> action)
        {
            OnSlideAction_ = action;
        }

        /// <summary>
        /// Returns the first costume in the player's CostumeList whose PlayerCostumeId equals
        /// costumeId, or null. An empty id returns null without searching, and an empty costume
        /// slot is expected to look like that.
        /// </summary>
        private PlayerCostumeInfo FindPlayerCostumeInfoByCostumeId(string costumeId)
        {
            // そもそも無い場合もありえるので、Nullを入れることで処理とする
            if (string.IsNullOrEmpty(costumeId))
            {
                return null;
            }

            PlayerCostumeInfo costumeInfo = DataManager.PlayerData.CostumeList.Find(x => x.CostumeInfo.PlayerCostumeId.Equals(costumeId));
            if (costumeInfo == null)
            {
                return null;
            }

            return costumeInfo;
        }

        /// <summary>
        /// Same lookup over CardList by PlayerCardId. Returning null instead of skipping keeps the
        /// caller's list aligned with the deck's slot order.
        /// </summary>
        private PlayerCardInfo FindPlayerCardInfoByCardId(string cardId)
        {
            // そもそも無い場合もありえるので、Nullを入れることで処理とする
            if (string.IsNullOrEmpty(cardId))
            {
                return null;
            }

            PlayerCardInfo cardInfo = DataManager.PlayerData.CardList.Find(x => x.CardInfo.PlayerCardId.Equals(cardId));
            if (cardInfo == null)
            {
                return null;
            }
            return cardInfo;
        }

        /// <summary>
        /// パフォーマンスのラベルを設定します
        /// </summary>
        /// <param name="label"></param>
        /// <param name="performance"></param>
        private void SetPerformanceLabel(UILabel label, int performance)
        {
            // Zero means nothing is set, so the localized "not set" text is shown. Any other
            // value, including a negative one, is printed as a plain number.
            if (performance == 0)
            {
                label.text = Localization.Get("FormUnit_NothingSet");
            }
            else
            {
                label.text = performance.ToString();
            }
        }

        /// <summary>
        /// パフォーマンス修正値のラベルを設定します
        /// </summary>
        /// <param name="label"></param>
        /// <param name="performance"></param>
        private void SetAdjustPeformanceLabel(UILabel label, int performance)
        {
            // Zero hides the whole label object. Otherwise it is shown again and filled: for 35
            // the text becomes "([fffe00]+35[-])".
            if (performance == 0)
            {
                label.transform.gameObject.SetActive(false);
            }
            else
            {
                label.transform.gameObject.SetActive(true);
                label.text = "([fffe00]+" + performance.ToString() + "[-])";
            }
        }

        /// <summary>
        /// 空行の設定を行います
        /// </summary>
        /// <param name="board"></param>
        /// <param name="data"></param>
        private void CleanUpRow(DeckDetailSlideBoard board, FormUnitSlideData data)
        {
            // An empty page takes its default name from its own point, so the first deck reads
            // as number 1.
            board.DeckNameLabel_.text = string.Format(Localization.Get("FormUnit_Default_DeckName"), data.point.x + 1);

            // Stamina, the five performance values and their adjustments all read as unset. A
            // performance of 0 produces the "not set" text and hides each adjust label.
            board.StaminaLabel_.text = Localization.Get("FormUnit_NothingSet");

            SetPerformanceLabel(board.PerformancePinkLabel_, 0);
            SetPerformanceLabel(board.PerformanceOrangeLabel_, 0);
            SetPerformanceLabel(board.PerformanceYellowLabel_, 0);
            SetPerformanceLabel(board.PerformanceGreenLabel_, 0);
            SetPerformanceLabel(board.PerformanceBlueLabel_, 0);

            SetAdjustPeformanceLabel(board.PerformancePinkAdjustLabel_, 0);
            SetAdjustPeformanceLabel(board.PerformanceOrangeAdjustLabel_, 0);
            SetAdjustPeformanceLabel(board.PerformanceYellowAdjustLabel_, 0);
            SetAdjustPeformanceLabel(board.PerformanceGreenAdjustLabel_, 0);
            SetAdjustPeformanceLabel(board.PerformanceBlueAdjustLabel_, 0);

            board.LeadSkillNameLabel_.text = string.Format(Localization.Get("LeadSkill_Have_Nothing"));
            board.LeadSkillEffectLabel_.text = string.Empty;

            board.AppealOfHeadLabel_.text = string.Format(Localization.Get(LOCALIZATION_NO_APPEAL_FORMAT_KEY));
            board.AppealOfBodyLabel_.text = string.Format(Localization.Get(LOCALIZATION_NO_APPEAL_FORMAT_KEY));
            board.AppealOfLegsLabel_.text = string.Format(Localization.Get(LOCALIZATION_NO_APPEAL_FORMAT_KEY));

            // Seven slots. x = 0 is the leader icon, and x = 1..6 map to MemberGirlIcons_[0..5],
            // so that array needs at least six entries. Id_ stores the slot number, which the tap
            // handler later writes to TargetGirlIndex_.
            for (int x = 0, cnt = 7; cnt > x; x++)
            {
                if (x == 0)
                {
                    // The card is cleared, but the tap, long-tap and swipe callbacks are still
                    // attached. An empty slot can still be tapped to choose a girl, and it can
                    // still be swiped to change decks.
                    board.LeaderGirlIcon_.PlayerCardInfo_ = null;
                    MaterialGirlIconBuilder.SetIconInformation(board.LeaderGirlIcon_, false, true, FormUnitSlidePanelNormalTapAction, FormUnitSlidePanelLongTapAction, FormUnitSlidePanelSwipeAction);
                    board.LeaderGirlIcon_.Id_ = x;
                }
                else
                {
                    board.MemberGirlIcons_[x - 1].PlayerCardInfo_ = null;
                    MaterialGirlIconBuilder.SetIconInformation(board.MemberGirlIcons_[x - 1], false, true, FormUnitSlidePanelNormalTapAction, FormUnitSlidePanelLongTapAction, FormUnitSlidePanelSwipeAction);
                    board.MemberGirlIcons_[x - 1].Id_ = x;
                }
            }

            // Costume icons are cleared the same way but keep their tap actions, so an empty
            // costume slot still opens the costume change screen.
            board.CostumeHeadIcon_.PlayerCostumeInfo_ = null;
            MaterialCostumeIconBuilder.SetIconInformation(board.CostumeHeadIcon_, MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial, true);
            board.CostumeHeadIcon_.SetTapActions(new System.Action<MaterialCostumeIcon>(OnNormalTapCostume), new System.Action<MaterialCostumeIcon>(OnLongTapCostume), new System.Action<MaterialCostumeIcon>(OnSwipeCostume));

            board.CostumeBodyIcon_.PlayerCostumeInfo_ = null;
            MaterialCostumeIconBuilder.SetIconInformation(board.CostumeBodyIcon_, MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial, true);
            board.CostumeBodyIcon_.SetTapActions(new System.Action<MaterialCostumeIcon>(OnNormalTapCostume), new System.Action<MaterialCostumeIcon>(OnLongTapCostume), new System.Action<MaterialCostumeIcon>(OnSwipeCostume));

            board.CostumeFootIcon_.PlayerCostumeInfo_ = null;
            MaterialCostumeIconBuilder.SetIconInformation(board.CostumeFootIcon_, MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial, true);
            board.CostumeFootIcon_.SetTapActions(new System.Action<MaterialCostumeIcon>(OnNormalTapCostume), new System.Action<MaterialCostumeIcon>(OnLongTapCostume), new System.Action<MaterialCostumeIcon>(OnSwipeCostume));
        }

        /// <summary>
        /// The base layout calls this for each board that needs drawing. It either fills the board
        /// from the page's deck or, for a null deck, resets it through CleanUpRow.
        /// </summary>
        protected override void SetUpRow(DeckDetailSlideBoard board, FormUnitSlideData data)
        {
            if (board == null)
            {
                return;
            }
            // If the panel has never been set up, SetUp runs first so that dataList and the
            // containers exist before the board is filled.
            if (this.containerList.Count == 0)
            {
                SetUp();
            }

            var deckData = data.deckData;
            if (deckData == null)
            {
                CleanUpRow(board, data);
                return;
            }

            // Holds one entry per card id in deck order, with null where the player no longer owns
            // the card. Index 0 is always the leader slot.
            List<PlayerCardInfo> cardDataList = new List<PlayerCardInfo>();
            foreach (var cardId in deckData.DeckInfo.PlayerCardIdList)
            {
                var card = FindPlayerCardInfoByCardId(cardId);
                cardDataList.Add(card);
            }

            // Each costume slot resolves to null when its id is empty or not found, and each null
            // is handled separately below.
            var headInfo = FindPlayerCostumeInfoByCostumeId(deckData.DeckInfo.HeadPlayerCostumeId);
            var bodyInfo = FindPlayerCostumeInfoByCostumeId(deckData.DeckInfo.BodyPlayerCostumeId);
            var feetInfo = FindPlayerCostumeInfoByCostumeId(deckData.DeckInfo.FootPlayerCostumeId);

            // リーダーカード
            MasterLeaderSkill leaderSkillData = null;
            // Indexing [0] assumes the deck lists at least one card id. A missing leader card
            // leaves leaderSkillData null, and the board then shows "no lead skill".
            if (cardDataList[0] != null)
            {
                // The master leader skill record is only used to check that one exists. The name
                // and effect shown further down come from the card's own MasterCardSkill.
                leaderSkillData = FindData.GetMasterLeaderSkill(cardDataList[0].MasterCardSkill.Leader_skill_id);
            }

            { //左から最初のカードを使う
                var deck = deckData.DeckInfo;

                board.DeckNameLabel_.text = deck.Name;

                // A stamina total of 0 is shown as "not set" instead of "0", the same rule
                // SetPerformanceLabel uses.
                int stamina = deck.GetTotalStageLp();
                if (stamina == 0)
                {
                    board.StaminaLabel_.text = Localization.Get("FormUnit_NothingSet");
                }
                else
                {
                    board.StaminaLabel_.text = stamina.ToString();
                }

                // Totals fill the main labels, and the Diff values fill the bracketed "+n" labels
                // next to them.
                int pinkOutcome = deck.GetTotalExtraPerformanceByAttribute(ValdezoAttribute.Pink);
                int orangeOutcome = deck.GetTotalExtraPerformanceByAttribute(ValdezoAttribute.Orange);
                int yellowOutcome = deck.GetTotalExtraPerformanceByAttribute(ValdezoAttribute.Yellow);
                int greenOutcome = deck.GetTotalExtraPerformanceByAttribute(ValdezoAttribute.Green);
                int blueOutcome = deck.GetTotalExtraPerformanceByAttribute(ValdezoAttribute.Blue);

                int pinkDiffOutcome = deck.GetDiffExtraPerformanceByAttribute(ValdezoAttribute.Pink);
                int orangeDiffOutcome = deck.GetDiffExtraPerformanceByAttribute(ValdezoAttribute.Orange);
                int yellowDiffOutcome = deck.GetDiffExtraPerformanceByAttribute(ValdezoAttribute.Yellow);
                int greenDiffOutcome = deck.GetDiffExtraPerformanceByAttribute(ValdezoAttribute.Green);
                int blueDiffOutcome = deck.GetDiffExtraPerformanceByAttribute(ValdezoAttribute.Blue);

                // 存在しない場合はパフォーマンスを0へ上書き
                if (!deck.IsContain(true, true))
                {
                    // When IsContain(true, true) fails, all ten values become 0. All five labels
                    // then read "not set" and every adjust label is hidden, exactly as on an empty
                    // board.
                    pinkOutcome = 0;
                    orangeOutcome = 0;
                    yellowOutcome = 0;
                    greenOutcome = 0;
                    blueOutcome = 0;

                    pinkDiffOutcome = 0;
                    orangeDiffOutcome = 0;
                    yellowDiffOutcome = 0;
                    greenDiffOutcome = 0;
                    blueDiffOutcome = 0;
                }

                SetPerformanceLabel(board.PerformancePinkLabel_, pinkOutcome);
                SetPerformanceLabel(board.PerformanceOrangeLabel_, orangeOutcome);
                SetPerformanceLabel(board.PerformanceYellowLabel_, yellowOutcome);
                SetPerformanceLabel(board.PerformanceGreenLabel_, greenOutcome);
                SetPerformanceLabel(board.PerformanceBlueLabel_, blueOutcome);

                SetAdjustPeformanceLabel(board.PerformancePinkAdjustLabel_, pinkDiffOutcome);
                SetAdjustPeformanceLabel(board.PerformanceOrangeAdjustLabel_, orangeDiffOutcome);
                SetAdjustPeformanceLabel(board.PerformanceYellowAdjustLabel_, yellowDiffOutcome);
                SetAdjustPeformanceLabel(board.PerformanceGreenAdjustLabel_, greenDiffOutcome);
                SetAdjustPeformanceLabel(board.PerformanceBlueAdjustLabel_, blueDiffOutcome);

                // スキルマスタレコードを持たない場合は空として処理を行う
                if (leaderSkillData != null)
                {
                    // The leader text is read from the card's skill fields, not from
                    // leaderSkillData. This only runs when the leader card resolved, because
                    // leaderSkillData is null otherwise.
                    board.LeadSkillNameLabel_.text = cardDataList[0].MasterCardSkill.Leader_name;
                    board.LeadSkillEffectLabel_.text = cardDataList[0].MasterCardSkill.Leader_detail;
                }
                else
                {
                    board.LeadSkillNameLabel_.text = string.Format(Localization.Get("LeadSkill_Have_Nothing"));
                    board.LeadSkillEffectLabel_.text = string.Empty;
                }

                // The head appeal text is set only when the whole chain resolves: owned costume,
                // then costume skill master by CostumeId, then blow skill master by Blow_skill_id
                // and the costume's BlowSkillLevel. A break anywhere leaves the flag false.
                bool isSkillHead = false;

                // アピール
                if (headInfo != null)
                {
                    MasterCostumeSkill masterSkillData = FindData.GetMasterCostumeSkill(headInfo.CostumeInfo.CostumeId);
                    if (masterSkillData != null)
                    {
                        MasterBlowSkill masterBlowSkillData = FindData.GetMasterBlowSkill(masterSkillData.Blow_skill_id, headInfo.CostumeInfo.BlowSkillLevel);
                        if (masterBlowSkillData != null)
                        {
                            // The effect text is passed through InsertStringsByInterval with 7 and
                            // a newline before display. The body and leg slots use the same
                            // settings.
                            board.AppealOfHeadLabel_.text = masterBlowSkillData.GetEffectText().InsertStringsByInterval(7, "\n");
                            isSkillHead = true;
                        }
                    }
                }

                // The fallback is written after the chain, so a board reused from another deck
                // never keeps a stale appeal text.
                if (!isSkillHead)
                {
                    board.AppealOfHeadLabel_.text = string.Format(Localization.Get(LOCALIZATION_NO_APPEAL_FORMAT_KEY));
                }

                // The body slot repeats the head logic with its own flag and the body costume.
                bool isSkillBody = false;
                // アピール
                if (bodyInfo != null)
                {
                    MasterCostumeSkill masterSkillData = FindData.GetMasterCostumeSkill(bodyInfo.CostumeInfo.CostumeId);
                    if (masterSkillData != null)
                    {
                        MasterBlowSkill masterBlowSkillData = FindData.GetMasterBlowSkill(masterSkillData.Blow_skill_id, bodyInfo.CostumeInfo.BlowSkillLevel);
                        if (masterBlowSkillData != null)
                        {
                            board.AppealOfBodyLabel_.text = masterBlowSkillData.GetEffectText().InsertStringsByInterval(7, "\n");
                            isSkillBody = true;
                        }
                    }
                }

                if (!isSkillBody)
                {
                    board.AppealOfBodyLabel_.text = string.Format(Localization.Get(LOCALIZATION_NO_APPEAL_FORMAT_KEY));
                }

                // The leg slot repeats the same chain for the foot costume and writes
                // AppealOfLegsLabel_.
                bool isSkillFoot = false;
                // アピール
                if (feetInfo != null)
                {
                    MasterCostumeSkill masterSkillData = FindData.GetMasterCostumeSkill(feetInfo.CostumeInfo.CostumeId);
                    if (masterSkillData != null)
                    {
                        MasterBlowSkill masterBlowSkillData = FindData.GetMasterBlowSkill(masterSkillData.Blow_skill_id, feetInfo.CostumeInfo.BlowSkillLevel);
                        if (masterBlowSkillData != null)
                        {
                            board.AppealOfLegsLabel_.text = masterBlowSkillData.GetEffectText().InsertStringsByInterval(7, "\n");
                            isSkillFoot = true;
                        }
                    }
                }

                if (!isSkillFoot)
                {
                    board.AppealOfLegsLabel_.text = string.Format(Localization.Get(LOCALIZATION_NO_APPEAL_FORMAT_KEY));
                }

                // Only as many icons as the deck has card ids are written here, unlike the fixed
                // seven in CleanUpRow. Slots past that count keep whatever the board last held.
                // Slot indexes and Id_ follow the same 0 = leader, 1..6 = member mapping.
                int count = cardDataList.Count;
                for (int x = 0; count > x; x++)
                {
                    if (x == 0)
                    {
                        board.LeaderGirlIcon_.PlayerCardInfo_ = cardDataList[x];
                        MaterialGirlIconBuilder.SetIconInformation(board.LeaderGirlIcon_, false, true, FormUnitSlidePanelNormalTapAction, FormUnitSlidePanelLongTapAction, FormUnitSlidePanelSwipeAction);
                        board.LeaderGirlIcon_.Id_ = x;
                    }
                    else
                    {
                        board.MemberGirlIcons_[x - 1].PlayerCardInfo_ = cardDataList[x];
                        MaterialGirlIconBuilder.SetIconInformation(board.MemberGirlIcons_[x - 1], false, true, FormUnitSlidePanelNormalTapAction, FormUnitSlidePanelLongTapAction, FormUnitSlidePanelSwipeAction);
                        board.MemberGirlIcons_[x - 1].Id_ = x;
                    }
                }

                // An owned costume is drawn with the (false, true) flags. A missing one is cleared
                // and drawn with the single true flag, the same call CleanUpRow uses.
                if (headInfo != null)
                {
                    board.CostumeHeadIcon_.PlayerCostumeInfo_ = headInfo;
                    MaterialCostumeIconBuilder.SetIconInformation(board.CostumeHeadIcon_, MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial, false, true);
                }
                else
                {
                    board.CostumeHeadIcon_.PlayerCostumeInfo_ = null;
                    MaterialCostumeIconBuilder.SetIconInformation(board.CostumeHeadIcon_, MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial, true);
                }
                // Tap actions are re-attached on every render whether or not a costume is set, so
                // all three costume icons always respond.
                board.CostumeHeadIcon_.SetTapActions(new System.Action<MaterialCostumeIcon>(OnNormalTapCostume), new System.Action<MaterialCostumeIcon>(OnLongTapCostume), new System.Action<MaterialCostumeIcon>(OnSwipeCostume));

                if (bodyInfo != null)
                {
                    board.CostumeBodyIcon_.PlayerCostumeInfo_ = bodyInfo;
                    MaterialCostumeIconBuilder.SetIconInformation(board.CostumeBodyIcon_, MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial, false, true);
                }
                else
                {
                    board.CostumeBodyIcon_.PlayerCostumeInfo_ = null;
                    MaterialCostumeIconBuilder.SetIconInformation(board.CostumeBodyIcon_, MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial, true);
                }
                board.CostumeBodyIcon_.SetTapActions(new System.Action<MaterialCostumeIcon>(OnNormalTapCostume), new System.Action<MaterialCostumeIcon>(OnLongTapCostume), new System.Action<MaterialCostumeIcon>(OnSwipeCostume));

                if (feetInfo != null)
                {
                    board.CostumeFootIcon_.PlayerCostumeInfo_ = feetInfo;
                    MaterialCostumeIconBuilder.SetIconInformation(board.CostumeFootIcon_, MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial, false, true);
                }
                else
                {
                    board.CostumeFootIcon_.PlayerCostumeInfo_ = null;
                    MaterialCostumeIconBuilder.SetIconInformation(board.CostumeFootIcon_, MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial, true);
                }

                board.CostumeFootIcon_.SetTapActions(new System.Action<MaterialCostumeIcon>(OnNormalTapCostume), new System.Action<MaterialCostumeIcon>(OnLongTapCostume), new System.Action<MaterialCostumeIcon>(OnSwipeCostume));
            }
        }

        #region コスチューム関係の処理

        /// <summary>
        /// コスチュームアイコンのタップ処理
        /// </summary>
        /// <param name="icon"></param>
        private void OnNormalTapCostume(MaterialCostumeIcon icon)
        {
            // Any costume tap, on a set or an empty slot, plays the OK sound and fades to the
            // costume change screen. Which slot was tapped is not recorded here.
            if (icon == null)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.FormUnitChangeCostume, Color.black);
        }

        private void OnLongTapCostume(MaterialCostumeIcon icon)
        {
            if (icon == null)
            {
                return;
            }

            // For an empty slot PlayerCostumeInfo_ is null, and that null is passed to the popup
            // as is.
            CommonUIManager.Instance_.DetailPopUp_.OpenCostumeDetailPopup(icon.PlayerCostumeInfo_, null, true);
        }

        private void OnSwipeCostume(MaterialCostumeIcon icon)
        {
            if (icon == null)
            {
                return;
            }

            // A positive horizontal drag slides RIGHT. Zero or a negative drag slides LEFT.
            if (0 < icon.moveValue_.x)
            {
                IfPossibleSlide(Valdezo.Scene.Common.UI.SlidePanel.SlideType.RIGHT);
            }
            else
            {
                IfPossibleSlide(Valdezo.Scene.Common.UI.SlidePanel.SlideType.LEFT);
            }
        }

        #endregion

        /// <summary>
        /// Moves the panel to the first page only. tempDeckData's target index and the arrow
        /// buttons are not changed here.
        /// </summary>
        public void SetDefaultPosition()
        {
            SetPoint(new Point(0, 0));
        }

        /// <summary>
        /// 左側の情報を取得する
        /// スライドしていない場合はNull
        /// </summary>
        /// <returns></returns>
        public DeckDetailSlideBoard GetLeftSlideBoard()
        {
            // 現在の位置の左で検索
            return GetSlideBoard(new Point(currentPoint.x - 1, 0));
        }

        /// <summary>
        /// 右側の情報を取得する
        /// スライドしていない場合はNull
        /// </summary>
        /// <returns></returns>
        public DeckDetailSlideBoard GetRightSlideBoard()
        {
            // 現在の位置の右で検索
            return GetSlideBoard(new Point(currentPoint.x + 1, 0));
        }

        /// <summary>
        /// 中央の情報を取得する
        /// </summary>
        /// <returns></returns>
        public DeckDetailSlideBoard GetCenterSlideBoard()
        {
            // 現在の位置で検索
            return GetSlideBoard(currentPoint);
        }

        /// <summary>
        /// 指定した箇所の情報を取得する
        /// </summary>
        /// <returns></returns>
        private DeckDetailSlideBoard GetSlideBoard(Point point)
        {
            // The container is looked up by grid point. Null comes back when no container sits
            // there, for example x = -1 while the first deck is shown.
            var container = GetPanelContainerByPoint(point);
            // 情報を取得できなかった
            if (container == null)
            {
                return null;
            }

            // Returns null as well if the container has no DeckDetailSlideBoard component.
            return container.gameObject.GetComponent<DeckDetailSlideBoard>();
        }

        /// <summary>
        /// 現在のインデックスを利用して矢印ボタンの制御を行います
        /// </summary>
        /// <param name="currentIndex"></param>
        private void UpdateArrowButton(int currentIndex)
        {
            // 表示するデックがない場合は処理を行わない
            if (this.dataList.Count <= 0)
            {
                return;
            }

            // The index of the last deck. With 3 decks it is 2, so index 0 hides the left arrow,
            // index 2 hides the right arrow, and a single deck hides both.
            int listCount = this.dataList.Count - 1;

            if (currentIndex == 0)
            {
                leftArrowButton_.gameObject.SetActive(false);
            }
            else
            {
                leftArrowButton_.gameObject.SetActive(true);
            }

            if (currentIndex == listCount)
            {
                rightArrowButton_.gameObject.SetActive(false);
            }
            else
            {
                rightArrowButton_.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Runs on every accepted slide, whether it came from a swipe or an arrow button.
        /// </summary>
        protected override Point OnSlide(SlideType type, Point movePoint)
        {
            // The base result is not used. This override always returns movePoint unchanged.
            base.OnSlide(type, movePoint);

            bool backFlag = false;
            // The names are crossed on purpose: a LEFT slide calls MoveRight, and a RIGHT slide
            // calls MoveLeft and sets backFlag. The stored index therefore follows the panel's
            // page.
            if (type == SlideType.LEFT)
            {
                FormUnitScene.tempDeckData.MoveRight();
            }
            else if (type == SlideType.RIGHT)
            {
                FormUnitScene.tempDeckData.MoveLeft();
                backFlag = true;
            }

            // The arrows are refreshed from the index after the move, so they match what
            // tempDeckData now targets.
            UpdateArrowButton(FormUnitScene.tempDeckData.TargetDeckIndex_);

            // The listener is called last, after the index and the arrows are already updated.
            if (OnSlideAction_ != null)
            {
                OnSlideAction_(backFlag);
            }

            return movePoint;
        }

        /// <summary>
        /// The left arrow sends a RIGHT slide, the same as a rightward swipe. The right arrow below
        /// sends a LEFT slide.
        /// </summary>
        public void OnLeftArrowButton()
        {
            IfPossibleSlide(Valdezo.Scene.Common.UI.SlidePanel.SlideType.RIGHT);
        }

        public void OnRightArrowButton()
        {
            IfPossibleSlide(Valdezo.Scene.Common.UI.SlidePanel.SlideType.LEFT);
        }

        /// <summary>
        /// Public entry point for redrawing the shown page after the scene's target deck has
        /// changed.
        /// </summary>
        public void updateCurrentDisplayBoard()
        {
            SetUpCurrentData();
        }

        private void FormUnitSlidePanelNormalTapAction(MaterialGirlIcon icon)
        {
            // タップアクション処理
            if (icon != null)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);
                // The slot is stored before the screen change: 0 for the leader and 1..6 for
                // members. This lets the select screen know which slot to fill.
                FormUnitScene.tempDeckData.TargetGirlIndex_ = icon.Id_;
                GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FormUnitSelectGirl, null);
            }
        }

        private void FormUnitSlidePanelLongTapAction(MaterialGirlIcon icon)
        {
            // A long tap on an empty slot does nothing. Unlike the other handlers, icon itself is
            // not null-checked here.
            if (icon.PlayerCardInfo_ != null)
            {
                CommonUIManager.Instance_.DetailPopUp_.OpenGirlDetailPopup(icon.PlayerCardInfo_, OnCloseCardDetailPopup);
                // カード情報ポップアップの初期化の際にnullが入ってしまいスワイプすると例外が発生してしまうので
                // カード情報ポップアップが閉じる際にtrueを入れるようにしています
                isEnableSwipeAction_ = false;
            }

            return;
        }

        /// <summary>
        /// A swipe is ignored when there is no icon or while the card detail popup is open.
        /// </summary>
        private void FormUnitSlidePanelSwipeAction(MaterialGirlIcon icon)
        {
            if (icon == null)
            {
                return;
            }

            if (!isEnableSwipeAction_)
            {
                return;
            }

            // Same direction rule as costume swipes: positive x slides RIGHT, and anything else
            // slides LEFT.
            if (0 < icon.moveValue_.x)
            {
                IfPossibleSlide(Valdezo.Scene.Common.UI.SlidePanel.SlideType.RIGHT);
            }
            else
            {
                IfPossibleSlide(Valdezo.Scene.Common.UI.SlidePanel.SlideType.LEFT);
            }
        }

        /// <summary>
        /// Passed as the popup's close callback. It is the only place that re-enables swipes after
        /// a long tap has disabled them.
        /// </summary>
        private void OnCloseCardDetailPopup()
        {
            isEnableSwipeAction_ = true;
        }
    }
}
