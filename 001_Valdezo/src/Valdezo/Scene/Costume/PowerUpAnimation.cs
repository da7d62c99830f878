/*
 * Controls the power-up result animation and the optional level-up and appeal level-up animations
 * that follow it on taps. Initialize records which follow-ups are pending and starts the main
 * animator with the material count as its pattern. FirstAnimation plays level-up if it is pending,
 * otherwise appeal level-up. SecondAnimation then plays appeal level-up only if it is still
 * pending. Each start clears its own flag, so no follow-up plays twice before the next Initialize.
 */
using Valdezo.Debug;
using UnityEngine;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// パワーアップアニメーション
    /// </summary>
    public class PowerUpAnimation : MonoBehaviour
    {
        [SerializeField]
        private Animator powerUpAnimator_ = null;   // パワーアップアニメーター
        [SerializeField]
        private Animator levelUpAnimator_ = null;   // レベルアップアニメーター
        [SerializeField]
        private Animator appealLevelUpAnimator_ = null; // アピールレベルアニメーター

        /// <summary>
        /// Cleared by StartLevelUpAnimation and by Reset.
        /// </summary>
        private bool isLevelUp_;  // レベルアップするか
        /// <summary>
        /// Cleared by StartAppealLevelUpAnimation and by Reset. It stays set after FirstAnimation
        /// when level-up was also pending, so SecondAnimation can play it.
        /// </summary>
        private bool isAppealLevelUp_;    // レアルアピールアップするか
        private bool isFirstTap_;  // 最初のタップか

        public bool IsFirstTap
        {
            get
            {
                return isFirstTap_;
            }
            set
            {
                isFirstTap_ = value;
            }
        }

        // 初期化
        public void Initialize(int matCount, bool levelUpFlag, bool appealLevelUpFlag, bool bigSuccessFlag = false)
        {
            IsFirstTap = true;
            isLevelUp_ = levelUpFlag;
            isAppealLevelUp_ = appealLevelUpFlag;

            // Uses the Animator on this same GameObject, apart from the three serialized ones, so
            // one must be present there.
            GetComponent<Animator>().SetBool("GreatSuccess", bigSuccessFlag);
            // matCount is passed through unchanged as the pattern parameter.
            powerUpAnimator_.SetInteger("pattern", matCount);
            powerUpAnimator_.SetInteger("Type", 2);
            powerUpAnimator_.SetBool("isPlay", true);

        }

        /// <summary>
        /// アニメーションスタートフラグ取得
        /// </summary>
        /// <returns>フラグ</returns>
        public bool GetStartAnimationFlag()
        {
            return this.powerUpAnimator_.GetBool("isPlay");
        }

        public void SetFirstTap()
        {
            // Only the first call jumps to the flag state; later calls just keep the flag false.
            if (IsFirstTap)
            {
                powerUpAnimator_.Play("flag");
            }

            IsFirstTap = false;
        }

        // リセット
        public void Reset()
        {
            powerUpAnimator_.SetBool("isPlay", false);
            levelUpAnimator_.SetBool("isPlay", false);
            appealLevelUpAnimator_.SetBool("isPlay", false);

            // IsFirstTap is not reset here; Initialize sets it again.
            isLevelUp_ = false;
            isAppealLevelUp_ = false;
        }

        // 最初のタップイベント
        public void FirstAnimation()
        {
            // レベルアップ
            if (isLevelUp_)
            {
                StartLevelUpAnimation();
                LevelUpSound();
            }
            // アピールレアルアップ
            else if (isAppealLevelUp_)
            {
                // Example: with both flags true this branch is skipped, and the appeal animation
                // waits for SecondAnimation. With only the appeal flag true it plays here, and
                // SecondAnimation then does nothing.
                StartAppealLevelUpAnimation();
                SkillLevelUpSound();
            }
        }

        /// <summary>
        /// ２回目のタップイベント
        /// レベルアップでもあり、アピールレアルアップがあるアニメーション演出の場合
        /// </summary>
        public void SecondAnimation()
        {
            // アピールレアルアップ
            if (isAppealLevelUp_)
            {
                StartAppealLevelUpAnimation();
                SkillLevelUpSound();
            }
        }

        // レベルアップアニメーションスタート
        private void StartLevelUpAnimation()
        {

            levelUpAnimator_.SetBool("isPlay", true);
            isLevelUp_ = false;
        }

        // アピールレベルアピールアップアニメーションスタート
        private void StartAppealLevelUpAnimation()
        {
            appealLevelUpAnimator_.SetBool("isPlay", true);
            isAppealLevelUp_ = false;
        }

        // 演出カード出現時SE
        public void CardUpSound()
        {
            Log.Error("CardUpSound");
            MainSoundManager.Instance_.PlaySE(SeConst.StrengthenCardUp);
        }

        // 演出カード消滅時SE
        public void CardDownSound()
        {
            Log.Error("CardDownSound");
            MainSoundManager.Instance_.PlaySE(SeConst.StrengthenCardDown);
        }

        // 素材ローリング
        public void RollingMaterialSound()
        {
            Log.Error("RollingMaterialSound");
            MainSoundManager.Instance_.PlaySE(SeConst.StrengthenComposition2);
        }

        // 素材吸い込み
        public void SuctionMaterialSound()
        {
            Log.Error("SuctionMaterialSound");
            MainSoundManager.Instance_.PlaySE(SeConst.StrengthenComposition3);
        }

        // レベルアップ時SE
        private void LevelUpSound()
        {
            Log.Error("LevelUpSound");
            MainSoundManager.Instance_.PlaySE(SeConst.StrengthenLevelUp);
        }

        // スキルレベルアップ時SE
        private void SkillLevelUpSound()
        {
            Log.Error("SkillLevelUpSound");
            MainSoundManager.Instance_.PlaySE(SeConst.StrengthenSkillLevelUp);
        }

    }
}
