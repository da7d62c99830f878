/*
 * Drives the speech balloon. Initialize hides the object, makes the moving container transparent,
 * parks it 30 units above its rest position and clears the animator's isStart flag. ShowBalloon
 * does nothing if the object is already active. Otherwise it activates the object, tweens the
 * container down to y 0 while fading it to opaque over 0.35 seconds, and after 1.35 seconds sets
 * isStart so the looping animation can begin.
 */
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.Home.MyPage
{
    /// <summary>
    /// 吹き出し表示コンポーネント.
    /// </summary>
    public class CenterGirlBalloon : MonoBehaviour
    {
        /// <summary>
        /// 移動Yの座標.
        /// </summary>
        private const float DistanceY_ = 30f;

        /// <summary>
        /// アニメーションの再生時間.
        /// </summary>
        private const float Duration = 0.35f;

        /// <summary>
        /// [SerializeField]移動するウィジェット.
        /// </summary>
        [SerializeField]
        private UIWidget MoveContainer_ = null;

        /// <summary>
        /// [SerializeField]吹き出しアニメ.
        /// </summary>
        [SerializeField]
        private Animator BalloonAnim_ = null;

        /// <summary>
        /// 初期化.
        /// </summary>
        public void Initialize()
        {
            // 非アクティブにしとく.
            gameObject.SetActive(false);

            MoveContainer_.alpha = 0.0f;
            BalloonAnim_.SetBool("isStart", false);
            // Vector3.up * 30 puts the container at (0, 30, 0); ShowBalloon tweens it back to y 0.
            MoveContainer_.transform.localPosition = Vector3.up * DistanceY_;
        }

        /// <summary>
        /// 吹き出しを表示する.
        /// </summary>
        public void ShowBalloon()
        {
            // 表示中のコンポーネントを非表示にしないようにアクティブチェック.
            if (gameObject.activeSelf)
            {
                return;
            }

            gameObject.SetActive(true);
            moveYAnimation(MoveContainer_, Vector3.zero.y, 1.0f, 0f);
            // Invoke finds the method by this name string, so renaming StartLoopAnimation without
            // changing the string leaves the loop flag unset.
            Invoke("StartLoopAnimation", 1.35f);
        }

        /// <summary>
        /// ループアニメーションを許可する.
        /// </summary>
        private void StartLoopAnimation()
        {
            BalloonAnim_.SetBool("isStart", true);
        }


        /// <summary>
        /// Y移動アニメーションの作成.
        /// </summary>
        /// <param name="w">ウィジェット.</param>
        /// <param name="localPosY">ローカルY座標.</param>
        /// <param name="alpha">不透明度.</param>
        /// <param name="delay">ディレイ時間.</param>
        /// <returns>Tween情報.</returns>
        private Tweener moveYAnimation(UIWidget w, float localPosY, float alpha,
                float delay)
        {
            w.cachedTransform.DOLocalMoveY(localPosY, Duration).SetEase(Ease.OutQuint).SetDelay(delay);
            // The color tween sets RGB to white along with the target alpha, so any tint on the
            // widget is replaced; both tweens share the same duration, ease and delay.
            return DOTween.To(() => w.color, x => w.color = x, new Color(1.0f, 1.0f, 1.0f, alpha), Duration)
                .SetEase(Ease.OutQuint).SetDelay(delay);
        }
    }
}
