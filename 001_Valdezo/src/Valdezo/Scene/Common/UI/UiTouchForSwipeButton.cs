/*
 * Extends the swipe touch handler with plain Actions: Initialize stores the tap, long-press and
 * swipe callbacks, and the three On...Action methods, meant as EventDelegate targets, invoke them
 * if they are set.
 */
using UnityEngine;
using System;


namespace Valdezo.Scene.Common.UI
{
    /// <summary>
    /// UIタッチ操作 スワイプ対応, sendMessage完全対応版
    /// </summary>
    public class UiTouchForSwipeButton : UiTouchForSwipe
    {
        // タップ関数
        private Action tapAction_ = null;
        // 長押し関数
        private Action longTapAction_ = null;
        // スワイプ関数
        private Action<UiTouchForSwipeButton> swipeAction_ = null;
        /// <summary>
        /// 初期化
        /// タップ -> Actionをそのまま
        /// 長押し -> Actionをそのまま
        /// スワイプ -> UiTouchForSwipeButtonのインスタンスも渡す
        /// </summary>

        public void Initialize(Action tapAction = null, Action longTapAction = null, Action<UiTouchForSwipeButton> swipeAction = null)
        {
            // Each call replaces all three callbacks, so an omitted argument clears the earlier
            // one.
            tapAction_ = tapAction;
            longTapAction_ = longTapAction;
            swipeAction_ = swipeAction;
        }

        /// <summary>
        /// EventDelegateでタップした時に呼ぶといい
        /// </summary>
        public void OnTapAction()
        {
            if (tapAction_ !=null) tapAction_();
        }

        public void OnLongTapAction()
        {
            if (longTapAction_ != null) longTapAction_();
        }

        public void OnSwipeAction()
        {
            // The swipe callback gets this instance, for example to read moveValue_ and tell the
            // direction.
            if (swipeAction_ != null) swipeAction_(this);
        }
    }
}
