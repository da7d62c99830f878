// Stand-in for DOTween's shortcut extensions: the DO* tweens on engine objects that the game calls.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return On(target, DOTween.To(() => target.position, v => target.position = v, endValue, duration), snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return On(target, DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration), snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return On(target, DOTween.To(() => target.localPosition.x,
                x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration), snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return On(target, DOTween.To(() => target.localPosition.y,
                y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration), snapping);
        }

        /// <summary>
        /// Turns the euler angles straight to the end angles.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode is ignored and the euler angles move straight to the end values. This
            // differs from DOTween, where RotateMode.Fast turns the shortest way and never beyond
            // 360 degrees. So going from 350 to 10 degrees turns 340 degrees back here, not 20
            // forward.
            return On(target, DOTween.To(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration), false);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return On(target, DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration), false);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return On(target, DOTween.ToAlpha(() => target.color, c => target.color = c, endValue, duration), false);
        }

        /// <summary>
        /// Kills the tweens made on this object (completing them first if complete); returns how many.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            int count = 0;
            foreach (Tween tween in TweenManager.Alive.ToArray())
            {
                if (ReferenceEquals(tween.target_, target) && tween.isActive_)
                {
                    tween.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        private static Tweener On(object target, Tweener tween, bool snapping)
        {
            tween.target_ = target;
            if (snapping)
            {
                tween.SetOptions(true);
            }
            return tween;
        }
    }
}
