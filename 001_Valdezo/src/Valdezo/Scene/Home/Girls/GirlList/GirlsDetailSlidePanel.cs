/*
 * Builds a single-row slide panel of card detail pages from the girls sort list held in
 * GirlsScene.girlsData.GirlDetailData_. Each card gets one SlideData whose x is its list index,
 * and the panel opens on characterCardNumber_. SetUpRow fills each DetailSlideBoard from its card:
 * level, friendliness, performance, HP, the experience bar, the skill and leader skill blocks, and
 * the lesson caption. A slide from a swipe, an arrow button or the base panel updates
 * characterCardNumber_, refreshes the arrow buttons for the list ends and runs the optional row
 * action. Arrow visibility and swipe limits read characterCardNumber_ rather than the panel point,
 * so the two are expected to move together.
 */
using System;
using System.Collections.Generic;
using Valdezo.Card;
using Valdezo.Scene.Common.UI.SlidePanel;
using Valdezo.Utility;
using UnityEngine;
using ViewModel;
using SlidePoint = Valdezo.Common.Point;

namespace Valdezo.Scene.Home.Girls.GirlList
{
    /// <summary>
    /// Girls画面詳細スライドパネル
    /// </summary>
    public class GirlsDetailSlidePanel : SlidePanelDataLayout<DetailSlideBoard, GirlsDetailSlidePanel.SlideData>
    {
        /// <summary>
        /// These arrow objects are hidden by UpdateArrowButton when the current card is at either
        /// end of the list.
        /// </summary>
        [SerializeField] private UIButton leftArrowButton_;
        [SerializeField] private UIButton rightArrowButton_;

        /// <summary>
        /// 更新時のイベント
        /// </summary>
        private Action setUpRowAction_ = null;

        /// <summary>
        /// 詳細画面用スライドデータ
        /// </summary>
        public class SlideData : SlidePanelData
        {
            /// <summary>
            /// The card whose details SetUpRow writes onto the board bound to this entry.
            /// </summary>
            public PlayerCardInfo cardData;

            /// <summary>
            /// x is the card's position in the sort list, and SetUp always passes y as 0, so every
            /// page sits on one row.
            /// </summary>
            public SlideData(PlayerCardInfo cardData, int x, int y)
            {
                this.cardData = cardData;
                this.point.x = x;
                this.point.y = y;
            }
        }

        /// <summary>
        /// Start.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            SetUp();
        }

        /// <summary>
        /// セットアップ.
        /// </summary>
        public void SetUp()
        {
            // A new list is built from the shared sort list, so later changes to the shared list
            // do not affect this loop.
            List<PlayerCardInfo> playerCardInfoList = new List<PlayerCardInfo>(GirlsScene.girlsData.GirlDetailData_.girlSortList_);
            // The index of the card to open on, used both as the starting x point and for the
            // arrow state.
            int playerCardIndex = GirlsScene.girlsData.GirlDetailData_.characterCardNumber_;

            // Clearing first keeps repeated SetUp calls from duplicating entries; SetUpRow also
            // calls SetUp when no containers exist.
            dataList.Clear();
            for (int i = 0; i < playerCardInfoList.Count; i++)
            {
                dataList.Add(new SlideData(playerCardInfoList[i], i, 0));
            }
            // For example, with 5 cards and an index of 2, the pages sit at x 0 to 4 and the panel
            // opens on point (2,0).
            SetData(dataList, new SlidePoint(playerCardIndex, 0));
            UpdateArrowButton(playerCardIndex);

            // The row action runs after SetData so that it sees the rebuilt boards.
            if (setUpRowAction_ != null)
            {
                setUpRowAction_();
            }
        }

        /// <summary>
        /// 左右のBoardを含めた列に対して更新を行うアクションを設定する.
        /// </summary>
        public void SetRowAction(Action action)
        {
            setUpRowAction_ = action;
        }

        /// <summary>
        /// Containerが存在するかを確認する.
        /// </summary>
        public bool CheckContainerList()
        {
            // True once the base layout has created at least one container.
            if (containerList.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ページを更新する.
        /// </summary>
        protected override void SetUpRow(DetailSlideBoard board, GirlsDetailSlidePanel.SlideData data)
        {
            // A missing board or a page without a card is logged, and the board is left as it was.
            if (board == null || data.cardData == null)
            {
                Debug.Log.Error("PlayerCardInfo or DetaillsideBoard was not found.");
                return;
            }
            // With no containers yet, SetUp rebuilds the data and layout before this board is
            // filled.
            if (containerList.Count == 0)
            {
                SetUp();
            }

            GirlsUtility GirlsUtility = new GirlsUtility();

            var CardInfo = data.cardData.CardInfo;
            var MasterCard = data.cardData.MasterCard;
            var MasterCardSkill = data.cardData.MasterCardSkill;

            // A tap opens the card maximiser on the centre board, and a swipe turns into a slide
            // through OnGirlCardSwipe.
            board.MaterialGirlCard.SetCard(data.cardData, true, false,
            tapAction: OnGirlCardTap,
            swipeAction: OnGirlCardSwipe);
            board.CurrentLevelLabel_.text = CardInfo.Level.ToString();
            // The maximum is shown as a "/max" suffix beside the current value, for example "40"
            // and "/60".
            board.MaxLevelLabel_.text = "/" + MasterCard.Level_end.ToString();

            board.FavoriteLabel_.text = CardInfo.Friendly.ToString();
            board.MaxFavoriteLabel_.text = "/" + MasterCard.Friendly_max.ToString();

            board.PerformanceLabel_.text = data.cardData.GetHeartAdjustedPerformance().ToString();
            board.HpLabel_.text = CardInfo.StageLp.ToString();

            int beforeExp = 0;
            bool showNextLevelImmediately = false;
            // At the maximum level, the bar is given the experience cap of the level below and is
            // told it is at max.
            if (CardInfo.Level == MasterCard.Level_end)
            {
                beforeExp = board.PowerUpProgressBar_.GetBeforeLevelMaxExp(MasterCard.Level_end, false);
                showNextLevelImmediately = true;
            }
            board.PowerUpProgressBar_.Initialize(CardInfo.Exp, data.cardData.MasterCardLevel.Exp_max, beforeExp,
                                                isMaxLevel: showNextLevelImmediately);

            MasterNormalSkill maseterSkill = GirlsUtility.GetMasterNormalSkill(data.cardData);

            // The normal skill block shows only for GIRL type cards that have a nonzero skill id
            // and a master skill that GirlsUtility can find; in every other case its parent object
            // is hidden.
            if (MasterCardSkill.Normal_skill_id != 0 && data.cardData.MasterCard.Type == (int)MasterCardType.GIRL && maseterSkill != null)
            {
                board.SkillNameLabel_.text = MasterCardSkill.Normal_name;
                board.SkillLevelLabel_.text = Localization.Get("Caption_Level") + CardInfo.NormalSkillLevel.ToString();
                board.MaxSkillLevelLabel_.text = "/" + MasterCardSkill.Normal_level_max.ToString();
                board.SkillAbilityLabel_.text = Localization.Get("Caption_Skill_Effect") + maseterSkill.GetNormalSkillEffectText(false);
                board.SkillConditionLabel_.text = Localization.Get("Caption_Skill_Term") + maseterSkill.GetNormalSkillTermsText(false, false);
                board.SkillNameLabel_.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                board.SkillNameLabel_.transform.parent.gameObject.SetActive(false);
            }
            // The leader skill block needs a GIRL type card and a nonzero leader skill id, with no
            // master skill lookup.
            if (MasterCardSkill.Leader_skill_id != 0 && data.cardData.MasterCard.Type == (int)MasterCardType.GIRL)
            {
                board.LeaderSkillNameLabel_.text = MasterCardSkill.Leader_name;
                board.LeaderSkillLabel_.text = Localization.Get("Caption_Skill_Effect") + MasterCardSkill.Leader_detail;
                board.LeaderSkillNameLabel_.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                board.LeaderSkillNameLabel_.transform.parent.gameObject.SetActive(false);
            }
            // Both lesson card types show a lesson-use caption in place of the favorite hearts.
            // Every other type hides the caption and shows the hearts.
            if (data.cardData.MasterCard.Type == (int)MasterCardType.LESSON_EXPERIENCE)
            {
                board.LessonTextLabel_.text = Localization.Get("LessonExclusiveUse_exp");
                board.LessonTextLabel_.transform.parent.gameObject.SetActive(true);
                board.GirlsFavoriteHeart_.transform.parent.gameObject.SetActive(false);
            }
            else if (data.cardData.MasterCard.Type == (int)MasterCardType.LESSON_SKILL)
            {
                board.LessonTextLabel_.text = Localization.Get("LessonExclusiveUse_skill");
                board.LessonTextLabel_.transform.parent.gameObject.SetActive(true);
                board.GirlsFavoriteHeart_.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                board.LessonTextLabel_.transform.parent.gameObject.SetActive(false);
                board.GirlsFavoriteHeart_.transform.parent.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// The base slide runs first, then the sound, the index change, the arrows and the row
        /// action; movePoint is returned unchanged.
        /// </summary>
        protected override SlidePoint OnSlide(SlideType type, SlidePoint movePoint)
        {
            base.OnSlide(type, movePoint);

            MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide);

            // A LEFT slide moves to the next card (index +1) and a RIGHT slide to the previous
            // one, which is why OnRightArrowButton sends LEFT.
            if (type == SlideType.LEFT)
            {
                GirlsScene.girlsData.GirlDetailData_.characterCardNumber_++;
            }
            else if (type == SlideType.RIGHT)
            {
                GirlsScene.girlsData.GirlDetailData_.characterCardNumber_--;
            }

            UpdateArrowButton(GirlsScene.girlsData.GirlDetailData_.characterCardNumber_);

            if (setUpRowAction_ != null)
            {
                setUpRowAction_();
            }

            return movePoint;
        }

        /// <summary>
        /// Jumps to point (0,0) only; characterCardNumber_ and the arrow buttons are not changed
        /// here.
        /// </summary>
        public void SetDefaultPosition()
        {
            SetPoint(new SlidePoint(0, 0));
        }

        /// <summary>
        /// Returns the board one step left or right of the current point, or null where no
        /// container exists for that point, such as past the list ends.
        /// </summary>
        public DetailSlideBoard GetLeftSlideBoard()
        {
            return GetSlideBoard(new SlidePoint(currentPoint.x - 1, 0));
        }

        public DetailSlideBoard GetRightSlideBoard()
        {
            return GetSlideBoard(new SlidePoint(currentPoint.x + 1, 0));
        }

        public DetailSlideBoard GetCenterSlideBoard()
        {
            return GetSlideBoard(currentPoint);
        }

        /// <summary>
        /// A linear search matching on x only. The parameter hides the currentPoint field inside
        /// this method.
        /// </summary>
        public DetailSlideBoard GetCurrentSlideBoard(int currentPoint)
        {
            for (int i = 0; i < this.containerList.Count; i++)
            {
                if (this.containerList[i].point.x == currentPoint)
                {
                    return this.containerList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves a point to its container and then to the DetailSlideBoard component on the same
        /// GameObject; it returns null when there is no container.
        /// </summary>
        private DetailSlideBoard GetSlideBoard(SlidePoint point)
        {
            DetailSlideBoard board = null;

            SlidePanelContainer container = GetPanelContainerByPoint(point);
            if (container == null)
            {
                return null;
            }

            board = container.gameObject.GetComponent<DetailSlideBoard>();

            return board;
        }

        /// <summary>
        /// カレントインデックス位置によって左右ボタンを切り替えます.
        /// </summary>
        /// <param name="currentIndex">Current index.</param>
        private void UpdateArrowButton(int currentIndex)
        {
            // With no data there is nothing to toggle, and the check also keeps maxIndex from
            // becoming -1.
            if (dataList.Count <= 0)
            {
                return;
            }

            // With 5 cards, index 0 hides the left arrow and index 4 hides the right one. A single
            // card hides both.
            int maxIndex = dataList.Count - 1;

            if (currentIndex == 0)
            {
                leftArrowButton_.gameObject.SetActive(false);
            }
            else
            {
                leftArrowButton_.gameObject.SetActive(true);
            }

            if (currentIndex == maxIndex)
            {
                rightArrowButton_.gameObject.SetActive(false);
            }
            else
            {
                rightArrowButton_.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 渡されたリストの格納されているコンテナを並び替えます.
        /// 　右から左
        /// </summary>
        /// <returns>並び替えられたリストを返します.</returns>
        private List<SlidePanelContainer> SortContainer(List<SlidePanelContainer> list, bool isAsc = false)
        {
            // The comparison g1 minus g0 orders containers by descending x, right to left, and
            // isAsc reverses that. The list passed in is sorted in place and then returned.
            list.Sort(delegate (SlidePanelContainer g0, SlidePanelContainer g1)
            {
                return g1.point.x - g0.point.x;
            });

            if (isAsc)
            {
                list.Reverse();
            }

            return list;
        }

        /// <summary>
        /// Opens the tapped card in the centre board's maximiser, if that board has one.
        /// </summary>
        private void OnGirlCardTap(MaterialGirlCard card)
        {
            if (card == null)
            {
                return;
            }

            if (GetCenterSlideBoard().CardMaximiser_ != null)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);
                GetCenterSlideBoard().CardMaximiser_.SetUp(card.PlayerCardInfo_, null, null);
            }
        }

        /// <summary>
        /// A positive moveValue_.x goes to the previous card unless at index 0. A negative value
        /// goes to the next card unless at the last index. Zero does nothing.
        /// </summary>
        private void OnGirlCardSwipe(MaterialGirlCard card)
        {
            if (card == null)
            {
                return;
            }

            if (0.0f < card.moveValue_.x && GirlsScene.girlsData.GirlDetailData_.characterCardNumber_ != 0)
            {
                IfPossibleSlide(SlideType.RIGHT);
            }
            else if (card.moveValue_.x < 0.0f && GirlsScene.girlsData.GirlDetailData_.characterCardNumber_ != dataList.Count - 1)
            {
                IfPossibleSlide(SlideType.LEFT);
            }
        }

        /// <summary>
        /// The left arrow shows the previous card through a RIGHT slide, and the right arrow shows
        /// the next card through a LEFT slide.
        /// </summary>
        public void OnLeftArrowButton()
        {
            IfPossibleSlide(SlideType.RIGHT);
        }

        public void OnRightArrowButton()
        {
            IfPossibleSlide(SlideType.LEFT);
        }

        /// <summary>
        /// True only when the centre board has a maximiser and that maximiser's CheckBackButton
        /// returns true.
        /// </summary>
        public bool CheckBackButton()
        {
            if (GetCenterSlideBoard().CardMaximiser_ != null &&
                GetCenterSlideBoard().CardMaximiser_.CheckBackButton())
            {
                return true;
            }
            return false;
        }
    }
}
