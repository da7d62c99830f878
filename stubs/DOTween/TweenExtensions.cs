// Stand-in for DOTween's TweenExtensions and TweenSettingsExtensions: control and settings of a tween (a null tween is ignored).
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                // The ease is only stored, and every tween here moves linearly. DOTween instead
                // shapes the motion by the ease.
                t.ease_ = ease;
            }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null)
            {
                t.delay_ = delay;
                t.parent_?.Refit();
            }
            return t;
        }

        public static Tweener SetOptions(this Tweener t, bool alphaOnlyOrSnapping)
        {
            t?.SetOptions(alphaOnlyOrSnapping);
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onStart_ = action;
            }
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onUpdate_ = action;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete_ = action;
            }
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            return s?.Add(s.duration_, t);
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null)
            {
                s.lastStart_ = s.duration_;
                s.duration_ += interval;
            }
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            return s?.Add(s.lastStart_, t);
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            return s?.Add(atPosition, t);
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween; with complete it first jumps to its end (end value, OnComplete).
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.isActive_)
            {
                return;
            }
            if (complete)
            {
                t.Complete();
            }
            t.isActive_ = false;
            t.isPlaying_ = false;
        }

        public static void Complete(this Tween t)
        {
            if (t != null && t.isActive_ && !t.isComplete_)
            {
                t.GotoTime(t.duration_);
            }
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.isActive_)
            {
                t.isPlaying_ = true;
            }
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null)
            {
                t.isPlaying_ = false;
            }
            return t;
        }

        /// <summary>
        /// Plays the tween again from its start (delay included).
        /// </summary>
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.isActive_)
            {
                return;
            }
            bool wasAlive = !t.isComplete_;
            t.isComplete_ = false;
            t.elapsed_ = includeDelay ? 0f : t.delay_;
            if (t.started_)
            {
                t.GotoTime(0f);
            }
            t.isPlaying_ = true;
            // A completed tween is still active here, so Restart replays it and puts it back on
            // the frame loop. In DOTween, a tween with the default autoKill is killed on
            // completion, and Restart then does nothing.
            if (!wasAlive && t.parent_ == null)
            {
                TweenManager.Add(t);
            }
        }

        /// <summary>
        /// Sends the tween to a time (delay excluded), playing on from there if andPlay.
        /// </summary>
        public static void Goto(this Tween t, float to, bool andPlay = false)
        {
            if (t == null || !t.isActive_)
            {
                return;
            }
            bool wasAlive = !t.isComplete_;
            t.isComplete_ = false;
            t.elapsed_ = t.delay_ + to;
            t.GotoTime(to);
            t.isPlaying_ = andPlay && !t.isComplete_;
            if (!wasAlive && !t.isComplete_ && t.parent_ == null)
            {
                TweenManager.Add(t);
            }
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.isActive_ && t.isPlaying_ && !t.isComplete_;
        }

        public static bool IsActive(this Tween t)
        {
            // This stays true after completion until Kill. In DOTween, a tween with the default
            // autoKill reports false once it has completed.
            return t != null && t.isActive_;
        }

        public static float Duration(this Tween t, bool includeLoops = true)
        {
            return t == null ? 0f : t.duration_;
        }

        public static float Elapsed(this Tween t, bool includeLoops = true)
        {
            return t == null ? 0f : t.position_;
        }

        /// <summary>
        /// Something to yield in a coroutine that waits until the tween has completed or been killed.
        /// </summary>
        public static UnityEngine.CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new TweenWait(t);
        }
    }
}
