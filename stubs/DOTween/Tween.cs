// Stand-in for DOTween's Tween, Tweener and Sequence: a tween runs for its delay and duration on the frame loop, then sets its end value and calls OnComplete.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float delay_;
        internal float duration_;
        internal float position_;
        internal float elapsed_;
        internal bool isPlaying_ = true;
        internal bool isComplete_;
        internal bool isActive_ = true;
        internal bool started_;
        internal Sequence parent_;
        internal object target_;
        internal Ease ease_ = Ease.Unset;
        internal TweenCallback onStart_;
        internal TweenCallback onUpdate_;
        internal TweenCallback onComplete_;

        public float timeScale = 1f;

        /// <summary>
        /// Moves the tween to a time within its duration (delay excluded) and applies it there;
        /// reaching the end completes it.
        /// </summary>
        internal void GotoTime(float time)
        {
            if (!started_)
            {
                started_ = true;
                Begin();
                onStart_?.Invoke();
            }
            position_ = Math.Min(Math.Max(time, 0f), duration_);
            Apply(duration_ <= 0f ? 1f : position_ / duration_);
            onUpdate_?.Invoke();
            if (position_ >= duration_ && !isComplete_)
            {
                isComplete_ = true;
                isPlaying_ = false;
                onComplete_?.Invoke();
            }
        }

        /// <summary>
        /// Advances a playing tween by one frame's time; it waits out its delay first.
        /// </summary>
        internal void Step(float deltaTime)
        {
            if (!isActive_ || !isPlaying_ || isComplete_)
            {
                return;
            }
            elapsed_ += deltaTime * timeScale;
            if (elapsed_ >= delay_)
            {
                GotoTime(elapsed_ - delay_);
            }
        }

        /// <summary>
        /// Called once when the tween first plays (after its delay).
        /// </summary>
        internal virtual void Begin()
        {
        }

        /// <summary>
        /// Applies the tween at the given fraction (0 to 1) of its duration.
        /// </summary>
        internal abstract void Apply(float fraction);
    }

    public abstract class Tweener : Tween
    {
        /// <summary>
        /// Also callable where DG.Tweening isn't imported (the extension method does the work).
        /// </summary>
        public Tweener SetEase(Ease ease)
        {
            return TweenSettingsExtensions.SetEase(this, ease);
        }

        public Tweener SetDelay(float delay)
        {
            return TweenSettingsExtensions.SetDelay(this, delay);
        }

        internal abstract void SetOptions(bool alphaOnlyOrSnapping);
    }

    /// <summary>
    /// A tween from the getter's value at its start to an end value. Numbers, and structs of float
    /// fields (vectors, colours), move linearly; other values are set at the end.
    /// </summary>
    internal class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> getter_;
        private readonly DOSetter<T> setter_;
        private T start_;
        private T end_;
        private bool alphaOnly_;
        private bool snapping_;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T end, float duration)
        {
            getter_ = getter;
            setter_ = setter;
            end_ = end;
            duration_ = duration;
        }

        internal override void SetOptions(bool alphaOnlyOrSnapping)
        {
            if (typeof(T).GetField("a") != null)
            {
                alphaOnly_ = alphaOnlyOrSnapping;
            }
            else
            {
                snapping_ = alphaOnlyOrSnapping;
            }
        }

        /// <summary>
        /// Keeps all but the alpha of the start value, for a tween of alpha alone.
        /// </summary>
        internal void SetAlphaOnly()
        {
            alphaOnly_ = true;
        }

        internal override void Begin()
        {
            start_ = getter_();
        }

        internal override void Apply(float fraction)
        {
            setter_((T)Interpolation.Lerp(start_, end_, fraction, alphaOnly_, snapping_));
        }
    }

    /// <summary>
    /// Tweens placed on one timeline: each plays at its place, the sequence lasts until the last ends.
    /// </summary>
    public class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> children_ = new List<KeyValuePair<float, Tween>>();
        internal float lastStart_;

        internal Sequence Add(float at, Tween tween)
        {
            if (tween == null)
            {
                return this;
            }
            TweenManager.Remove(tween);
            tween.parent_ = this;
            lastStart_ = at;
            children_.Add(new KeyValuePair<float, Tween>(at, tween));
            duration_ = Math.Max(duration_, at + tween.delay_ + tween.duration_);
            return this;
        }

        /// <summary>
        /// Lengthens the sequence when a child's delay grows after it was placed.
        /// </summary>
        internal void Refit()
        {
            foreach (KeyValuePair<float, Tween> child in children_)
            {
                duration_ = Math.Max(duration_, child.Key + child.Value.delay_ + child.Value.duration_);
            }
        }

        internal override void Apply(float fraction)
        {
            float time = fraction * duration_;
            foreach (KeyValuePair<float, Tween> child in children_)
            {
                Tween tween = child.Value;
                if (!tween.isActive_ || tween.isComplete_)
                {
                    continue;
                }
                float local = time - child.Key - tween.delay_;
                if (local >= 0f)
                {
                    tween.GotoTime(local);
                }
            }
        }
    }
}
