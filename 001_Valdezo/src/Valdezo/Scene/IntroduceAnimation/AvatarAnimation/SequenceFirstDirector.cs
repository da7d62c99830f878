/*
 * First stage of the avatar intro. Awake finds the owning NewAvatarAnimationDisplay and freezes
 * the Animator at speed 0, and Initialize sets the speed to 1 to start the stage. Control then
 * leaves this stage in one of two ways: the skip button or the end-of-sequence animation event.
 * Both hand control to the parent's StartSecondSequence, so the second stage starts the same way
 * whether the user skipped or not.
 */
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.IntroduceAnimation.AvatarAnimation
{
    [RequireComponent(typeof(Animator))]
    public class SequenceFirstDirector : MonoBehaviour
    {
        const string Se_015_start_ = "se_015_start";
        const string Se_034_iconwave_ = "se_034_iconwave";

        public int currentAvatarsId_;

        [SerializeField]
        NewAvatarAnimationDisplay parentAvatarDisplay_;

        [SerializeField]
        Valdezo.Common.UITextureCacher avatarsSprite_;

        [SerializeField]
        UITexture backgroundTexture_;

        Animator animator_;
        Transform cachedTransform_;

        bool isSuccess_;
        bool isLoadEnd_;

        void Awake()
        {
            cachedTransform_ = this.transform;

            // An Inspector reference takes precedence. Without one, only the direct parent is
            // searched. If neither has the component, an error is logged and Awake carries on.
            if (parentAvatarDisplay_ == null)
            {
                Transform parent = cachedTransform_.parent;
                parentAvatarDisplay_ = parent.GetComponent<NewAvatarAnimationDisplay>();
            }

            if (parentAvatarDisplay_ == null)
            {
                Debug.Log.Error("NewAvatarAnimationDisplay is not found");
            }

            if (animator_ == null)
            {
                animator_ = this.GetComponent<Animator>();
            }

            // The Animator stays frozen from Awake until Initialize is called, so the clip does
            // not start early.
            animator_.speed = 0;
        }

        public void Initialize()
        {
            animator_.speed = 1;
        }

        public void MoveBackGraound()
        {
        }

        public void OnPressedSkipButton()
        {
            // A skip takes the same exit as the natural end in OnEndSequenceFirst.
            parentAvatarDisplay_.StartSecondSequence();
        }

        /// <summary>
        /// <para>ユーザーからの操作(スキップやタップ)が無く、1のシーケンスが完全に終わったときにnewAvatarAnimationDisplayを介して、シーケンスを切り替える </para>
        /// <para>AnimationEditor.Playableの任意のフレーム位置にキーを設定することで呼ばれる</para>
        /// </summary>
        public void OnEndSequenceFirst()
        {
            parentAvatarDisplay_.StartSecondSequence();
        }

        public void PlayInSe()
        {
            MainSoundManager.Instance_.PlaySE(Se_015_start_ , null);
        }

        public void PlayiconWavSe()
        {
            MainSoundManager.Instance_.PlaySE(Se_034_iconwave_ , null);
        }
    }

}
