/*
 * Drives a screen that plays an avatar introduction as two director sequences. On activation it
 * releases the avatar object and initializes the first director; StartSecondSequence hides the
 * first and starts the second. The back button jumps from the first sequence to the second, or
 * skips the second. TransitionNextScene releases the avatar, fades to the stored static
 * destination and then resets it to MyPageTop, so any other destination has to be set again before
 * each transition.
 */
using UnityEngine;
using System.Collections;
using Valdezo.AvatarRenderTexture;

/// <summary>
/// アバター紹介ディレクター制御
/// </summary>
namespace Valdezo.Scene.IntroduceAnimation.AvatarAnimation
{
    public class NewAvatarAnimationDisplay : DisplayBase
    {

        /// <summary>
        /// 実行順
        /// </summary>
        [SerializeField]
        private SequenceFirstDirector firstDirector_;
        /// <summary>
        /// The second director is only switched on through StartSecondSequence.
        /// </summary>
        [SerializeField]
        private SequenceSecondDirector secondDirector_;

        /// <summary>
        /// 表示名
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.IntroduceAnimationAvatar; }
        }

        /// <summary>
        ///　遷移先を記憶しておく
        /// </summary>
        public static GameManager.Displays nextDisplay_ = GameManager.Displays.MyPageTop;

        /// <summary>
        /// 初期化処理
        /// </summary>
        protected override void OnAwake()
        {
            base.OnAwake();
        }

        /// <summary>
        /// 非表示画面移行開始時
        /// </summary>
        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        /// <summary>
        /// 非表示画面移行完了時
        /// </summary>
        public override IEnumerator OnDeactivateComplete()
        {
            // アバター解放
            AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);
            yield break;
        }

        /// <summary>
        /// 表示画面移行開始時
        /// </summary>
        public override IEnumerator OnActivateStart()
        {
            // アバター解放
            AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);

            // Runs after the avatar release so the first sequence starts without a leftover avatar
            // object.
            firstDirector_.Initialize();
            yield break;
        }

        /// <summary>
        /// 表示画面移行完了時
        /// </summary>
        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// 次スキップ画面へ
        /// </summary>
        public void TransitionNextScene()
        {
            // The avatar is released before the fade begins, matching the release done on
            // deactivation.
            AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);
            GameManager.Instance_.FadeTransitionDisplay(nextDisplay_, Color.black, false, null);
            // Reset right after the fade request, so a later visit falls back to MyPageTop unless
            // a caller sets the field again.
            nextDisplay_ = GameManager.Displays.MyPageTop;
        }

        /// <summary>
        /// 戻るボタン押下時
        /// 第一シーケンス中なら第二シーケンスへ、それ以外はスキップする
        /// </summary>
        public override void TouchBackButtonOnHard(GameManager.Displays Display)
        {
            // Whether the first director's object is active decides which sequence is currently
            // running.
            if (firstDirector_.gameObject.activeSelf)
            {
                StartSecondSequence();
            } 
            else
            {
                secondDirector_.OnPressedSkip();
            }
        }

        /// <summary>
        /// 第二シーケンスを開始する
        /// </summary>
        public void StartSecondSequence()
        {
            // The first director is hidden before the second starts, so later back presses take
            // the skip branch.
            firstDirector_.gameObject.SetActive(false);
            secondDirector_.gameObject.SetActive(true);
            secondDirector_.StartScript();
        }
    }
}
