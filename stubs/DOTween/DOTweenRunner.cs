// Stand-in for DOTween's hidden updater: a MonoBehaviour kept across scenes that steps the tweens each frame.
using UnityEngine;

namespace DG.Tweening
{
    internal class DOTweenRunner : MonoBehaviour
    {
        private static DOTweenRunner instance_;

        internal static void Ensure()
        {
            if (instance_ == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance_ = go.AddComponent<DOTweenRunner>();
            }
        }

        private void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }
    }

    /// <summary>
    /// Keeps a coroutine waiting while a tween is alive and not complete.
    /// </summary>
    internal class TweenWait : CustomYieldInstruction
    {
        private readonly Tween tween_;

        internal TweenWait(Tween tween)
        {
            tween_ = tween;
        }

        public override bool keepWaiting
        {
            get { return tween_ != null && tween_.isActive_ && !tween_.isComplete_; }
        }
    }
}
