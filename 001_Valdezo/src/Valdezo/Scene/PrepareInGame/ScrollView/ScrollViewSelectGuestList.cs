/*
 * Scrolling list of stage guests on TweenScrollView. It keeps the supplied order, fills each cell
 * through GuestCellParts.SetData, and plays a slide sound once per press-and-drag. InitData
 * supplies the short-tap and long-tap actions.
 */
using UnityEngine;
using Valdezo.Scene.Common.UI.ScrollView;
using System.Collections.Generic;
using System;
using Valdezo.Scene.Common.UI.ScrollView.SelectScroll;

namespace Valdezo.Scene.PrepareInGame.ScrollView
{
    public class ScrollViewSelectGuestList : TweenScrollView<GuestCellParts, StageGuestInfo>
    {
        protected override void OnStart()
        {
            base.OnStart();
        }

        public void InitData(Action<GuestCellParts> shortAction,Action<GuestCellParts> longAction)
        {
            NormalTapAction_ = shortAction;
            LongTapAction_ = longAction;
        }

        /// <summary>
        /// Returns the list unchanged, so guests appear in the order supplied.
        /// </summary>
        protected override List<StageGuestInfo> SortData(List<StageGuestInfo> dataOriginalCopyList)
        {
            return dataOriginalCopyList;
        }

        protected override void SetTheContents(GuestCellParts cell, int index, StageGuestInfo data)
        {
            cell.TouchPosOnCell_ = Vector3.zero;
            cell.SetData(data);
        }

        /// <summary>
        /// Follows the same one-sound-per-press rule as the centre-girl list.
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
            if (isDisableDrag == false && isDragStart)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide);
                isDragStart = false;
            }
        }
    }
}
