/*
 * Plays and stops the fever animation on this object's Animator and records the running pattern in
 * currentPatternId_, where NoneFeverPatternId means no fever. PlayAnimation starts the state named
 * Fever plus the pattern number from its first frame. EndAnimation resets the pattern and disables
 * the Animator. ExecUpdate ends a running fever once the record's power rate drops to the warning
 * rate or below.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// フィーバー演出: コンボの節目で始まり(0〜7)、コンボが切れるかお霊力が減ると終わる
    /// </summary>
    public class FeverManager : MonoBehaviour
    {
        /// <summary>フィーバーしていない</summary>
        public const int NoneFeverPatternId = 8;

        private const string AnimationKey = "Fever";

        /// <summary>再生中のパターン</summary>
        public int currentPatternId_ = NoneFeverPatternId;

        private InGameManagerBase inGameManager_;
        private Animator animator_;

        public void Initialize(InGameManagerBase inGameManager)
        {
            inGameManager_ = inGameManager;
            animator_ = GetComponent<Animator>();
            // The component starts with the Animator disabled and no pattern, so nothing plays
            // until PlayAnimation is called.
            EndAnimation();
        }

        public void PlayAnimation(int patternId)
        {
            currentPatternId_ = patternId;
            if (animator_ != null)
            {
                animator_.enabled = true;
                // For example, pattern 3 plays state Fever3 on layer 0 from normalized time 0. The
                // Animator is enabled again first, because EndAnimation turned it off.
                animator_.Play(AnimationKey + patternId, 0, 0f);
            }
        }

        public void EndAnimation()
        {
            currentPatternId_ = NoneFeverPatternId;
            if (animator_ != null)
            {
                animator_.enabled = false;
            }
        }

        /// <summary>お霊力が警告以下になったらフィーバー終了</summary>
        public void ExecUpdate(float deltaTime)
        {
            // Any id at or above NoneFeverPatternId counts as no fever, so the power check is
            // skipped.
            if (currentPatternId_ >= NoneFeverPatternId)
            {
                return;
            }
            if (inGameManager_.InGameRecord_.GetIPowerRate() <= InGameUtility.IPowerWarningRate)
            {
                EndAnimation();
            }
        }
    }
}
