// Stand-in for DOTween's DOTween class: creates tweens and sequences.
using DG.Tweening.Core;

namespace DG.Tweening
{
    /// <summary>
    /// Creates tweens and sequences and registers each one with TweenManager.
    /// </summary>
    public static class DOTween
    {
        /// <summary>
        /// Does nothing in this stub, unlike DOTween, which applies these settings.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
        }

        public static Tweener To<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration)
        {
            var tween = new TweenerCore<T>(getter, setter, endValue, duration);
            TweenManager.Add(tween);
            return tween;
        }

        /// <summary>
        /// Tweens the alpha (field "a") of a colour alone.
        /// </summary>
        public static Tweener ToAlpha<T>(DOGetter<T> getter, DOSetter<T> setter, float endValue, float duration)
        {
            object end = getter();
            end.GetType().GetField("a").SetValue(end, endValue);
            var tween = new TweenerCore<T>(getter, setter, (T)end, duration);
            tween.SetAlphaOnly();
            TweenManager.Add(tween);
            return tween;
        }

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            TweenManager.Add(sequence);
            return sequence;
        }
    }
}
