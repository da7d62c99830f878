/*
 * Lists the voice lines for a card's group in a scroll view. Heard lines show as rows with a title
 * and play icon, and unheard lines as hidden rows with a hint. PanelActivate keeps only lines of
 * the card's group that have a voice, allow book repeat and opened before the game time, and
 * SortData numbers them in order so that Data.Index matches each row's Index_. Tapping a heard row
 * starts or stops its voice. targetData holds the entry being played, and OnUpdate advances
 * voiceCurrentTime until it reaches the clip length, then stops. Cells are found by Index through
 * CellGroupList_, so a row that is not among the current cells simply gets no gauge update.
 */
using System;
using System.Collections.Generic;
using Valdezo.Card;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Avatar.ScrollView;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls
{
    /// <summary>
    /// Girls画面ボイスのスクロールビューです.
    /// </summary>
    public class ScrollViewGirlsVoiceLibrary : ScrollViewWrapper<ScrollRowAvatarSimple, ScrollViewGirlsVoiceLibrary.Data>
    {
        [System.Serializable]
        public class Data
        {
            [SerializeField]
            public MasterLinesCard masterLinesCard;

            /// <summary>
            /// Stays -1 until SortData assigns the position; a negative index is treated as nothing
            /// playing.
            /// </summary>
            [SerializeField]
            public int Index = -1;

            /// <summary>
            /// Set once in the constructor from CardVoiceLibraryManager, and it decides between the
            /// SHOW and HIDDEN row layouts.
            /// </summary>
            private bool heard = false;

            public Data(MasterLinesCard masterLinesCard)
            {
                // A null line is logged, leaving masterLinesCard null and heard false.
                if (masterLinesCard == null)
                {
                    Debug.Log.Error("masterLinesCard is null.");
                    return;
                }

                this.masterLinesCard = masterLinesCard;

                if (Singleton<CardVoiceLibraryManager>.Instance.HasVoiceLibrary(this.masterLinesCard))
                {
                    heard = true;
                }
            }

            public bool Heard { get { return heard; } }
        }

        /// <summary>
        /// The clip length in seconds, taken from the PlayVoice result divided by 1000.
        /// </summary>
        [Header("Play Voice property")]
        [SerializeField]
        private float voiceTime;

        [SerializeField]
        private float voiceCurrentTime;

        /// <summary>
        /// The entry being played, or null when nothing is playing.
        /// </summary>
        private Data targetData;

        protected override void OnStart()
        {
            base.OnStart();
            NormalTapAction_ = OnNormalTapAction;
        }

        /// <summary>
        /// データのソート.
        /// </summary>
        protected override List<Data> SortData(List<Data> dataOriginalCopyList)
        {
            // Keeps the source order and only writes each entry's position into Index.
            int num = 0;

            foreach (Data data in dataOriginalCopyList)
            {
                data.Index = num;
                num++;
            }
            return dataOriginalCopyList;
        }

        protected override void SetTheContents(ScrollRowAvatarSimple cell, int index, Data data)
        {
            ScrollRowAvatarSimple.ContainerType containerType = ScrollRowAvatarSimple.ContainerType.HIDDEN;

            if (data.Heard)
            {
                containerType = ScrollRowAvatarSimple.ContainerType.SHOW;
            }

            cell.SetUp(containerType, ScrollRowAvatarSimple.Mode.VOICE);

            if (containerType == ScrollRowAvatarSimple.ContainerType.SHOW)
            {
                cell.showContainer.SetContainerShowRightLabel(data.masterLinesCard.Title);

                // The play icon shows on every row when nothing is playing; only the row being
                // played hides it.
                if (targetData == null)
                {
                    cell.showContainer.SetVoiceIcon(true);
                }
                else
                {
                    cell.showContainer.SetVoiceIcon(cell.Index_ != targetData.Index);
                }

                // The gauge is cleared on each rebind, and OnUpdateVoice refills it on the next
                // frame for the row being played.
                cell.showContainer.SetPlayingGage(0, 0);
            }
            else if (containerType == ScrollRowAvatarSimple.ContainerType.HIDDEN)
            {
                // The hint badge is set up only when the line has a non-empty hint.
                if (data.masterLinesCard != null &&
                        data.masterLinesCard.Hint != null &&
                        !data.masterLinesCard.Hint.Equals(string.Empty))
                {
                    cell.badgeContainer.SetTapIconEnable(true);
                    cell.badgeContainer.SetConditionContainerEnable(false);
                    cell.badgeContainer.SetConditionLabel(data.masterLinesCard.Hint);
                }
            }
        }

        public void PanelActivate(PlayerCardInfo playerCardInfo)
        {
            // Stops the voice from a previous card before the list is rebuilt.
            if (targetData != null)
            {
                MainSoundManager.Instance_.StopVoice(true);
            }
            Reset();

            NormalTapAction_ = OnNormalTapAction;

            var voiceList = DataManager.MasterData.MasterLinesCard.FindAll(obj => obj.Card_group_id == playerCardInfo.MasterCard.Group_id);
            List<Data> basicList = new List<Data>();

            DateTime gameTime = Singleton<DataManager>.Instance.GetGameTime();

            foreach (MasterLinesCard masterLinesCard in voiceList)
            {
                // For example, a line whose open date is after the current game time is left out.
                if (masterLinesCard.Has_voice == (int)ViewModel.MasterType.HasVoice.YES &&
                    masterLinesCard.Book_repeat == (int)ViewModel.MasterType.BookRepeat.YES &&
                    masterLinesCard.Open_date < gameTime)
                {
                    basicList.Add(new Data(masterLinesCard));
                }
            }

            base.PanelActivate(basicList, 0, false);
        }

        private void OnNormalTapAction(ScrollRowAvatarSimple row)
        {
            if (row.containerType == ScrollRowAvatarSimple.ContainerType.SHOW)
            {
                // Tapping the row being played stops it, while any other heard row starts its own
                // voice in place of the current one.
                if (IsPlayingCell(row))
                {
                    StopVoice();
                }
                else
                {
                    Data data = GetDataByCell(row);
                    if (data != null)
                    {
                        StartVoiceQuick(row, data);
                    }
                }
            }
            else if (row.containerType == ScrollRowAvatarSimple.ContainerType.HIDDEN)
            {
                // Hidden rows toggle their hint condition panel instead of playing anything.
                row.badgeContainer.ToggeleConditionContainerEnable();
            }
        }

        private void StartVoiceQuick(ScrollRowAvatarSimple row, Data targetData)
        {
            // Stops any playing or tracked voice first, so only one row's gauge is running at a
            // time.
            if (MainSoundManager.Instance_.PlayVoiceCount() != 0 || this.targetData != null)
            {
                StopVoice();
            }

            string playVoiceName = FileUtility.GetPlayVoiceName(
                                        Format.VoiceGirls,
                                        targetData.masterLinesCard.Card_group_id.ToString(),
                                        targetData.masterLinesCard.Lines_group_id.ToString(),
                                        targetData.masterLinesCard.Lines_group_idx_id.ToString(),
                                        "0");
            // For example, a PlayVoice result of 2500 becomes 2.5 seconds.
            this.voiceTime = MainSoundManager.Instance_.PlayVoice(playVoiceName) / 1000.0f;
            this.targetData = targetData;

            if (getVoiceCell() != null)
            {
                getVoiceCell().showContainer.SetPlayingGage(voiceCurrentTime, voiceTime);
                getVoiceCell().showContainer.SetVoiceIcon(false);
            }
        }

        private void StopVoice()
        {
            if (getVoiceCell() != null)
            {
                getVoiceCell().showContainer.SetPlayingGage(0, 0);
                getVoiceCell().showContainer.SetVoiceIcon(true);
            }
            MainSoundManager.Instance_.StopVoice(true);
            // Clearing targetData here stops OnUpdateVoice from advancing the gauge.
            Reset();
        }

        private void Reset()
        {
            voiceTime = 0.0f;
            voiceCurrentTime = 0.0f;
            targetData = null;
        }

        private ScrollRowAvatarSimple getVoiceCell()
        {
            if (targetData == null)
            {
                return null;
            }

            // Searches the current cell groups for the row bound to the playing entry's Index, and
            // returns null when it is not among them.
            foreach (List<ScrollRowAvatarSimple> row in CellGroupList_)
            {
                foreach (ScrollRowAvatarSimple data in row)
                {
                    if (data.Index_ == targetData.Index)
                    {
                        return data;
                    }
                }
            }

            return null;
        }

        private bool IsPlayingCell(ScrollRowAvatarSimple cell)
        {
            if (targetData == null || targetData.Index < 0 || cell == null)
            {
                return false;
            }

            if (cell.Index_ == targetData.Index)
            {
                return true;
            }
            return false;
        }

        private bool IsPlayingVoice()
        {
            if (targetData.Index < 0)
            {
                return false;
            }
            return true;
        }

        private void OnUpdateVoice()
        {
            if (targetData == null || targetData.Index < 0)
            {
                return;
            }

            // For example, with voiceTime 2.5, once frame times add up to 2.5 seconds StopVoice
            // runs and resets the row.
            voiceCurrentTime += Time.deltaTime;

            if (voiceCurrentTime >= voiceTime)
            {
                StopVoice();
            }
            else
            {
                if (getVoiceCell() != null)
                {
                    getVoiceCell().showContainer.SetVoiceIcon(false);
                    getVoiceCell().showContainer.SetPlayingGage(voiceCurrentTime, voiceTime);
                }
            }
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            OnUpdateVoice();
        }
    }
}
