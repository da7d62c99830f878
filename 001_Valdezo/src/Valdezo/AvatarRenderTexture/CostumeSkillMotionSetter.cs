using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader.StoryMotion;
using Valdezo.ModelAssetBundleLoader.InGame;
using Valdezo.ModelAssetBundleLoader.OutGame.OutGameSRMotion;
using Valdezo.Utility;

namespace Valdezo.AvatarRenderTexture
{
    /// <summary>
    /// Plays an avatar's costume skill (SR) motions out of the game: the SR clip of the head, body
    /// or shoe costume replaces the common dance controller's SR clip on the body and shoe
    /// animators, the costume's facial controller drives the face, and the animators get their
    /// controllers back afterwards.
    /// </summary>
    public class CostumeSkillMotionSetter
    {
        public OutGameSRMotionLoader headOutGameSRMotionLoader_ { get; private set; }
        public OutGameSRMotionLoader bodyOutGameSRMotionLoader_ { get; private set; }
        public OutGameSRMotionLoader shoeOutGameSRMotionLoader_ { get; private set; }
        public StroyMotionLoader storyMotionLoader_ { get; private set; }
        public CommonDanceControllerLoader commonDanceControlelrLoader_ { get; private set; }

        /// <summary> Runs when a skill motion has played to its end. </summary>
        public Action onEndCostumeSkillAction_;

        private AvatarParent avatarParent_;
        private Dictionary<CostumePosition, AnimatorOverrideController> overrideControllerDictionary_ = new Dictionary<CostumePosition, AnimatorOverrideController>();
        private OutGameSRMotionLoader currentLoader_;
        private RuntimeAnimatorController oldBodyController_;
        private RuntimeAnimatorController oldShoeController_;
        private RuntimeAnimatorController oldFacialController_;

        public CostumeSkillMotionSetter(AvatarParent avatarParent)
        {
            avatarParent_ = avatarParent;
            GameObject target = avatarParent.gameObject;
            headOutGameSRMotionLoader_ = target.AddComponent<OutGameSRMotionLoader>();
            bodyOutGameSRMotionLoader_ = target.AddComponent<OutGameSRMotionLoader>();
            shoeOutGameSRMotionLoader_ = target.AddComponent<OutGameSRMotionLoader>();
            headOutGameSRMotionLoader_.Initialize(avatarParent.errorAction_);
            bodyOutGameSRMotionLoader_.Initialize(avatarParent.errorAction_);
            shoeOutGameSRMotionLoader_.Initialize(avatarParent.errorAction_);
            storyMotionLoader_ = target.AddComponent<StroyMotionLoader>();
            storyMotionLoader_.Initialize(avatarParent.errorAction_);
            commonDanceControlelrLoader_ = target.AddComponent<CommonDanceControllerLoader>();
            commonDanceControlelrLoader_.Initialize(avatarParent.errorAction_);
        }

        /// <summary>
        /// Builds the override controller of the costume at the position from its loaded SR clip;
        /// the common dance controller must be loaded.
        /// </summary>
        public void InitailizeCostumeSkill(CostumePosition position)
        {
            OutGameSRMotionLoader loader = GetLoader(position);
            AnimationClip baseClip = commonDanceControlelrLoader_.targetSR_L_A_MotionClip_;
            if (loader == null || loader.targetSR_MotionClip_ == null || baseClip == null)
            {
                Debug.Log.Error("costume skill motion is not loaded: " + position);
                return;
            }
            var pair = new AnimationClipPair();
            pair.originalClip = baseClip;
            pair.overrideClip = loader.targetSR_MotionClip_;
            var controller = new AnimatorOverrideController();
            controller.runtimeAnimatorController = commonDanceControlelrLoader_.resultAnimatorController_;
            controller.clips = new AnimationClipPair[] { pair };
            overrideControllerDictionary_[position] = controller;
        }

        /// <summary>
        /// Plays the skill motion of the costume at the position and waits for its length; then
        /// onEndCostumeSkillAction_ runs.
        /// </summary>
        public IEnumerator PlaySRMotion(CostumePosition position)
        {
            AnimatorOverrideController controller;
            if (!overrideControllerDictionary_.TryGetValue(position, out controller))
            {
                Debug.Log.Error("costume skill is not initialized: " + position);
                yield break;
            }
            currentLoader_ = GetLoader(position);
            oldBodyController_ = avatarParent_.bodyAnimator_.runtimeAnimatorController;
            oldShoeController_ = avatarParent_.shoeAnimator_.runtimeAnimatorController;
            oldFacialController_ = avatarParent_.facialAnimator_.runtimeAnimatorController;

            string stateName = commonDanceControlelrLoader_.targetSR_L_A_MotionClip_.name;
            avatarParent_.bodyAnimator_.runtimeAnimatorController = controller;
            avatarParent_.shoeAnimator_.runtimeAnimatorController = controller;
            avatarParent_.bodyAnimator_.Play(stateName, 0);
            avatarParent_.shoeAnimator_.Play(stateName, 0);
            if (currentLoader_.resultFacialController_ != null)
            {
                avatarParent_.facialAnimator_.runtimeAnimatorController = currentLoader_.resultFacialController_;
                avatarParent_.facialAnimator_.SetTrigger("Start");
            }

            yield return new WaitForSeconds(currentLoader_.targetSR_MotionClip_.length);
            if (onEndCostumeSkillAction_ != null)
            {
                onEndCostumeSkillAction_();
            }
        }

        /// <summary> Gives the body and shoe animators back the controllers they had before the skill motion. </summary>
        public void ReSetAnimatorController()
        {
            if (oldBodyController_ != null)
            {
                avatarParent_.bodyAnimator_.runtimeAnimatorController = oldBodyController_;
            }
            if (oldShoeController_ != null)
            {
                avatarParent_.shoeAnimator_.runtimeAnimatorController = oldShoeController_;
            }
            currentLoader_ = null;
        }

        /// <summary> After dressing up: the animators get their controllers back and the wait motion plays again. </summary>
        public void ResetAnimationForDressUpAfter()
        {
            ReSetAnimatorController();
            if (commonDanceControlelrLoader_.targetWaitClip_ != null)
            {
                avatarParent_.bodyAnimator_.Play(commonDanceControlelrLoader_.targetWaitClip_.name, 0);
                avatarParent_.shoeAnimator_.Play(commonDanceControlelrLoader_.targetWaitClip_.name, 0);
            }
        }

        /// <summary> Gives the face back the controller it had before the skill motion. </summary>
        public void SetFacialAnimatorOld()
        {
            if (oldFacialController_ != null)
            {
                avatarParent_.facialAnimator_.runtimeAnimatorController = oldFacialController_;
            }
        }

        /// <summary> Drives the facial object of the skill motion playing. </summary>
        public void ExecuteCurrentFacialObjectUpdate(float elapsedTime)
        {
            if (currentLoader_ != null && currentLoader_.faceObjectDanceStageObject_ != null)
            {
                currentLoader_.faceObjectDanceStageObject_.ExecuteAnimatorParameterUpdate(elapsedTime);
            }
        }

        /// <summary> Removes the loaders from the avatar (their bundles are unloaded with them). </summary>
        public void Release()
        {
            overrideControllerDictionary_.Clear();
            currentLoader_ = null;
            UnityEngine.Object.Destroy(headOutGameSRMotionLoader_);
            UnityEngine.Object.Destroy(bodyOutGameSRMotionLoader_);
            UnityEngine.Object.Destroy(shoeOutGameSRMotionLoader_);
            UnityEngine.Object.Destroy(storyMotionLoader_);
            UnityEngine.Object.Destroy(commonDanceControlelrLoader_);
        }

        private OutGameSRMotionLoader GetLoader(CostumePosition position)
        {
            switch (position)
            {
                case CostumePosition.HEAD: return headOutGameSRMotionLoader_;
                case CostumePosition.BODY: return bodyOutGameSRMotionLoader_;
                case CostumePosition.LEG: return shoeOutGameSRMotionLoader_;
            }
            return null;
        }
    }
}
