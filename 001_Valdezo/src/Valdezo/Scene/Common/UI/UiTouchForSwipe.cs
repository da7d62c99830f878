/*
 * Turns NGUI press, drag and click messages on this object into three outcomes: tap, long press
 * and horizontal swipe, each run through an EventDelegate set in the inspector. OnDrag sums the
 * drag into moveValue_, Update times a press that has not moved, and OnPress on release checks the
 * summed x distance for a swipe.
 */
using UnityEngine;

namespace Valdezo.Scene.Common.UI
{
    /// <summary>
    /// UIタッチ操作
    /// </summary>
    public class UiTouchForSwipe : MonoBehaviour
    {
        // 長押し時間(秒)
        [SerializeField]
        private float longTapTime_ = 1.0f;
        // タップと判定する移動量
        [SerializeField]
        private float tapValueX_ = 10f;
        // スワイプと判定する移動量
        [SerializeField]
        private float swipeStartValueX_ = 100f;

        // タップ処理
        [SerializeField]
        private EventDelegate onClick_ = null;
        // 長押し処理
        [SerializeField]
        private EventDelegate onLongClick_ = null;
        // スワイプ処理
        [SerializeField]
        private EventDelegate onSwipe_ = null;
        // 移動量
        public Vector2 moveValue_ { get; private set; }
        // 長押しかチェックカウント
        private float longTapCount_ = 0.0f;
        // ボタンが押されていたらtrue
        private bool isDown_ = false;
        // 一定以上の移動量があったか
        private bool isDrag_ = false;
        /// <summary>
        /// Set once the long press has fired, so the click that follows the same release does not
        /// also run onClick_.
        /// </summary>
        private bool isLongTapExecute_ = false;


        /// <summary>
        /// 押下時処理
        /// </summary>
        private void OnPress(bool isPress)
        {
            isDown_ = isPress;
            longTapCount_ = 0.0f;

            // Each new press resets the drag sum and the flags. A release counts as a swipe only
            // when the summed x exceeds swipeStartValueX_ in either direction, for example -150
            // with the default of 100.
            if (isPress == true)
            {
                // 押された瞬間
                moveValue_ = Vector2.zero;
                isDrag_ = false;
                isLongTapExecute_ = false;
            }
            else if (moveValue_.x < swipeStartValueX_ * -1.0f || swipeStartValueX_ < moveValue_.x)
            {
                // スワイプ
                onSwipe_.Execute();
            }
        }

        private void OnClick()
        {
            if (isLongTapExecute_ == true)
            {
                // 長押し実行済み
                return;
            }

            onClick_.Execute();
        }

        /// <summary>
        /// ドラッグ時処理
        /// </summary>
        private void OnDrag(Vector2 delta)
        {
            // 移動量を足す
            moveValue_ += delta;

            // タップの移動量を超えたらドラッグ扱い
            if (moveValue_.x < tapValueX_ * -1.0f || tapValueX_ < moveValue_.x)
            {
                // Once the drag passes tapValueX_ (10 by default) in either direction, the press
                // can no longer become a long press.
                isDrag_ = true;
            }
        }

        private void Update()
        {
            // long押しを取る
            if (onLongClick_.isValid == false)
            {
                // Without a valid long-press delegate no timing is done at all.
                return;
            }

            // 押されて一定以上移動していなければ
            if (isDown_ == true && isDrag_ == false)
            {
                longTapCount_ += Time.deltaTime;
                if (longTapCount_ > longTapTime_)
                {
                    longTapCount_ = 0.0f;
                    // Clearing isDown_ makes the long press fire only once per press.
                    isDown_ = false;
                    onLongClick_.Execute();
                    isLongTapExecute_ = true;
                }
            }
        }
    }
}
