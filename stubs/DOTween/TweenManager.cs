// Stand-in for DOTween's tween manager: the playing tweens, advanced once a frame.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        private static readonly List<Tween> tweens_ = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (!tweens_.Contains(tween))
            {
                tweens_.Add(tween);
            }
            DOTweenRunner.Ensure();
        }

        internal static void Remove(Tween tween)
        {
            tweens_.Remove(tween);
        }

        /// <summary>
        /// The tweens (not in a sequence) that are still alive.
        /// </summary>
        internal static List<Tween> Alive
        {
            get { return tweens_; }
        }

        /// <summary>
        /// Steps every playing tween; finished and killed ones leave the list. As in safe mode, a
        /// tween whose getter, setter or callback throws (its target destroyed) is killed.
        /// </summary>
        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in tweens_.ToArray())
            {
                try
                {
                    tween.Step(deltaTime);
                }
                catch (Exception e)
                {
                    tween.isActive_ = false;
                    UnityEngine.Debug.LogWarning("DOTween: a tween was killed because it threw: " + e.Message);
                }
            }
            tweens_.RemoveAll(t => !t.isActive_ || t.isComplete_);
        }
    }
}
