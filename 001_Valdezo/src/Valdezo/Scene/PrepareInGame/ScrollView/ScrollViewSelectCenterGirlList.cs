/*
 * Scrolling list of avatars for choosing the centre girl, built on TweenScrollView. Each of the
 * three activation coroutines stores the tap action, shows the panel, records the cell mode, hands
 * the data to the base PanelActivate, and then animates all cells in from above. The recorded mode
 * decides how SetTheContents fills a cell. SortData either applies the caller's sort function,
 * which is set only on the MV path, or orders avatars by the player's stored selection history.
 * The list also plays a slide sound once per press-and-drag and extends its visible cell range by
 * one.
 */
using UnityEngine;
using System.Collections;
using Valdezo.Scene.Common.UI.ScrollView;
using System.Collections.Generic;
using System;
using Valdezo.Scene.Common.UI.ScrollView.SelectScroll;
using UniLinq;
using Valdezo.Common;

namespace Valdezo.Scene.PrepareInGame.ScrollView
{
    public class ScrollViewSelectCenterGirlList : TweenScrollView<CenterGirlCellParts, PlayerAvatarInfo>
    {
        /// <summary>
        /// Normal and Event hand their favored-avatar master list to the cell, while MusicVideo
        /// fills the cell without bonus or mark.
        /// </summary>
        public enum CenterGirlType
        {
            Normal,
            Event,
            MusicVideo,
        }

        private List<MasterMusicForteAvatar> masterMusicForteAvatarList_;
        private List<MasterEventMusicForteAvatar> masterEventMusicForteAvatarList_;
        private CenterGirlType centerGirlType_;
        /// <summary>
        /// Set by the MV activation and cleared by the other two, so a custom sort applies only to
        /// that path.
        /// </summary>
        private Func<List<PlayerAvatarInfo>, List<PlayerAvatarInfo>> sortDataFunc_;

        public IEnumerator PanelActivate(List<PlayerAvatarInfo> dataList,
                                         List<MasterMusicForteAvatar> masterMusicForteAvatarList,
                                         Action<CenterGirlCellParts> tapAction)
        {
            NormalTapAction_ = tapAction;
            CachedGameObject_.SetActive(true);

            centerGirlType_ = CenterGirlType.Normal;
            sortDataFunc_ = null;
            masterMusicForteAvatarList_ = masterMusicForteAvatarList;

            // The mode and lists are stored first because SetTheContents and SortData read them.
            yield return StartCoroutine(PanelActivate(dataList, null));

            yield return StartCoroutine(AllCellAnimation(AllCellAnimationType.FromAbove, CellState.Active, true));
        }

        public IEnumerator PanelActivate(List<PlayerAvatarInfo> dataList,
                                         List<MasterEventMusicForteAvatar> masterEventMusicForteAvatarList,
                                         Action<CenterGirlCellParts> tapAction)
        {
            NormalTapAction_ = tapAction;
            CachedGameObject_.SetActive(true);

            centerGirlType_ = CenterGirlType.Event;
            sortDataFunc_ = null;
            masterEventMusicForteAvatarList_ = masterEventMusicForteAvatarList;

            yield return StartCoroutine(PanelActivate(dataList, null));

            yield return StartCoroutine(AllCellAnimation(AllCellAnimationType.FromAbove, CellState.Active, true));
        }

        public IEnumerator PanelActivateFromMV(List<PlayerAvatarInfo> dataList,
                                        Func<List<PlayerAvatarInfo>, List<PlayerAvatarInfo>> sortDataAction,
                                        Action<CenterGirlCellParts> tapAction)
        {
            NormalTapAction_ = tapAction;
            CachedGameObject_.SetActive(true);

            centerGirlType_ = CenterGirlType.MusicVideo;
            sortDataFunc_ = sortDataAction;

            yield return StartCoroutine(PanelActivate(dataList, null));

            yield return StartCoroutine(AllCellAnimation(AllCellAnimationType.FromAbove, CellState.Active, true));
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override List<PlayerAvatarInfo> SortData(List<PlayerAvatarInfo> dataOriginalCopyList)
        {
            var orgData = dataOriginalCopyList;
            if (sortDataFunc_ != null) {
                return sortDataFunc_(orgData);
            }

            // ユーザの中心娘選択履歴で並び替え
            var playerData = new List<PlayerAvatarInfo>();
            // Sorts by history rank, highest first, then by MasterAvatar.Sort ascending. Example:
            // with history [A, B], B ranks 2 and A ranks 1, so the order is B, A, then every
            // avatar outside the history by its Sort value.
            var records = from data_ in orgData
                          let selectedHistoryOrder = GetOrderOfCenterGirlSelectedHistory(data_)
                          let sortNum = data_.MasterAvatar.Sort
                          orderby selectedHistoryOrder descending, sortNum
                          select data_;
            foreach (var info in records) {
                playerData.Add(info);
            }

            return playerData;
        }

        /// <summary>
        ///  ユーザの「中心娘選択履歴」順に並び替え
        /// </summary>
        /// <param name="avatarInfo"></param>
        /// <returns></returns>
        private int GetOrderOfCenterGirlSelectedHistory(PlayerAvatarInfo avatarInfo)
        {
            // ユーザ保管の中心娘履歴を使って並び替え
            for (var i = 0; i < Data.DataManager.UserPreference.CenterGirlSelectedHistoryPlayerAvatarIdList_.Count; i++) {
                // Null history slots are skipped but still count toward the positions of later
                // entries.
                if (Data.DataManager.UserPreference.CenterGirlSelectedHistoryPlayerAvatarIdList_[i] == null)
                {
                    continue;
                }
                if (Data.DataManager.UserPreference.CenterGirlSelectedHistoryPlayerAvatarIdList_[i] == avatarInfo.AvatarInfo.PlayerAvatarId) {
                    // Adds one so that 0 stays reserved for avatars absent from the history, which
                    // therefore sort last.
                    return i + 1;
                }
            }
            return 0;
        }

        protected override void SetTheContents(CenterGirlCellParts cell, int index, PlayerAvatarInfo data)
        {
            cell.TouchPosOnCell_ = Vector2.zero;

            switch (centerGirlType_)
            {
                case CenterGirlType.Normal:
                    cell.SetData(data, masterMusicForteAvatarList_);
                    break;
                case CenterGirlType.Event:
                    cell.SetData(data, masterEventMusicForteAvatarList_);
                    break;
                case CenterGirlType.MusicVideo:
                    cell.SetDataFromMV(data);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Set on press and cleared by the first allowed drag, so the slide sound plays once per
        /// press.
        /// </summary>
        private bool isDragStart = false;
        public override void OnPress(bool isTouched)
        {
            base.OnPress(isTouched);
            isDragStart = isTouched;
        }

        public override void OnDrag(Vector2 delta)
        {
            base.OnDrag(delta);
            // While dragging is disabled the flag stays set, so the sound can still play on the
            // first allowed drag within the same press.
            if (isDisableDrag == false && isDragStart)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide);
                isDragStart = false;
            }
        }

        protected override int GetDisplayTopNoGroup()
        {
            // Starts one step above the base top index, never below 0. Together with the extra
            // cell added in GetMaxCellsNumInDisplay, this covers one more cell than the base does.
            int index = base.GetDisplayTopNoGroup();
            index -= 1;
            index = index > 0 ? index : 0;
            return index;
        }

        protected override int GetMaxCellsNumInDisplay(bool maximumValue = false)
        {
            return base.GetMaxCellsNumInDisplay(maximumValue) + 1;
        }
    }
}
