/*
 * Drives the limit-break result animation through one Animator's parameters and passes its timed
 * events on to callers. Initialize stores three callbacks and the number of material-mix passes,
 * then sets isPlay to start playback. The public event methods run the stored callbacks and play
 * sound effects. MaterialMixEvent counts the passes down and clears isAgain once they are used up.
 * A tap and ResultEvent both clear the first-tap flag, while Reset stops playback and re-arms
 * isAgain for another run.
 */
using UnityEngine;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// UI限界突破アニメーション
    /// </summary>
    public class ExceedLimitAnimation : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned in the Inspector; every animator call in this class goes through it
        /// without a null check.
        /// </summary>
        [SerializeField]
        private Animator exceedLimitAnimator_ = null;  // UI限界突破アニメーター

        /// <summary>
        /// Set by Initialize and decremented once per MaterialMixEvent; isAgain is cleared only
        /// when this reaches exactly 0.
        /// </summary>
        private int mixAnimationCount_;     // 素材強化アニメーションの回数
        /// <summary>
        /// True after Initialize and false after FirestTapEvent or ResultEvent; Reset leaves it
        /// unchanged.
        /// </summary>
        private bool isFirstTap_;         // 一回目のタップか
        /// <summary>
        /// May be null, in which case ShowCardEvent only plays its sound.
        /// </summary>
        private System.Action showCardAction_;  // 匿名メソッド
        /// <summary>
        /// May be null; ShowStarAnimation then does nothing.
        /// </summary>
        private System.Action showStarAnimation_; // 匿名メソッド
        /// <summary>
        /// May be null; AgainMixAnimation then only plays its sound.
        /// </summary>
        private System.Action againMixAction_;  // 匿名メソッド

        /// <summary>
        /// アニメーション初期化
        /// </summary>
        /// <param name="mixAnimCount">強化アニメーション回数</param>
        public void Initialize(int mixAnimCount, System.Action showCardAction, System.Action showStarAnimation, System.Action againMixAction)
        {
            // 外部に存在するメソッドを登録しておく
            showCardAction_ = showCardAction;
            showStarAnimation_ = showStarAnimation;
            mixAnimationCount_ = mixAnimCount;
            againMixAction_ = againMixAction;
            isFirstTap_ = true;

            // アニメーションスタートをture
            exceedLimitAnimator_.SetBool("isPlay", true);
        }

        /// <summary>
        /// アニメーションスタートフラグ取得
        /// </summary>
        /// <returns>フラグ</returns>
        public bool GetStartAnimationFlag()
        {
            // Reads back the isPlay parameter, so it is true from Initialize until Reset.
            return this.exceedLimitAnimator_.GetBool("isPlay");
        }

        /// <summary>
        /// 最初のタップかどうか
        /// </summary>
        public bool GetFirstTap()
        {
            return isFirstTap_;
        }

        /// <summary>
        /// UI全部リセット
        /// </summary>
        public void Reset()
        {
            exceedLimitAnimator_.SetBool("isPlay", false);
            // Re-arms isAgain, which MaterialMixEvent clears after the last pass.
            exceedLimitAnimator_.SetBool("isAgain", true);

            // 現在の演出は飛ばさない
            exceedLimitAnimator_.SetInteger("isSkip", 0);
        }

        /// <summary>
        /// 一回目のタップによるイベント
        /// </summary>
        public void FirestTapEvent()
        {
            SetFirstTap();
            // 演出飛ばす
            exceedLimitAnimator_.SetInteger("isSkip", 1);
        }

        /// <summary>
        /// 最初のタップか
        /// </summary>
        private void SetFirstTap()
        {

            this.isFirstTap_ = false;

        }

        /// <summary>
        /// 素材強化終了時に呼ばれるイベント
        /// </summary>
        public void MaterialMixEvent()
        {
            // アニメーションを呼んだ回数カウント
            mixAnimationCount_--;

            // 全部の素材強化終了か
            if (mixAnimationCount_ == 0)
            {
                // Example: Initialize(3, ...) clears isAgain on the third call. Started from 0,
                // the count goes to -1 and this branch is never reached.
                exceedLimitAnimator_.SetBool("isAgain", false);
            }
        }

        /// <summary>
        /// カードが表れるタイミングに呼ばれるイベント
        /// </summary>
        public void ShowCardEvent()
        {
            // 登録されているメソッドコール
            if (showCardAction_ != null)
            {
                showCardAction_();
            }

            // カード出現SE
            CardUpSound();
        }

        /// <summary>
        /// 星演出に呼ばれるイベント
        /// </summary>
        public void ShowStarAnimation()
        {
            // 登録されているメソッドコール
            if (showStarAnimation_ != null)
            {
                showStarAnimation_();
            }
        }

        /// <summary>
        /// 素材強化アニメーション終了時に呼ばれるイベント
        /// </summary>
        public void AgainMixAnimation()
        {
            // 登録されているメソッドコール
            if (againMixAction_ != null)
            {
                againMixAction_();
            }

            // 素材強化終了SE
            MixedMaterialSound();
        }

        /// <summary>
        /// 素材強化終了時に呼ばれるイベント
        /// </summary>
        public void ResultEvent()
        {
            // Leaves the first-tap state as a tap does, so a later GetFirstTap returns false.
            SetFirstTap();

            // 素材強化終了SE
            MixEndSound();

        }

        /// <summary>
        /// カード出現SE
        /// </summary>
        private void CardUpSound()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.StrengthenCardUp);
        }

        /// <summary>
        /// カード消滅SE
        /// </summary>
        public void CardDownSound()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.StrengthenCardDown);
        }

        /// <summary>
        /// 素材ローリングSE
        /// </summary>
        public void RollingMaterialSound()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.StrengthenComposition2);
        }
        /// <summary>
        /// 素材吸い込みSE
        /// </summary>
        public void SuctionMaterialSound()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.StrengthenComposition3);
        }

        /// <summary>
        /// 強化終了時SE
        /// </summary>
        private void MixedMaterialSound()
        {
            // Played after each AgainMixAnimation event, after its callback has run.
            MainSoundManager.Instance_.PlaySE(SeConst.RankClear);
        }
        /// <summary>
        /// 強化終了時SE
        /// </summary>
        public void MixEndSound()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.EvolveResultCard);
        }

    }
}
