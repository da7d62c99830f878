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
    /// アバター画面で衣装スキル(SR)のモーションを再生する: 頭・体・靴の衣装ごとのモーションと表情を読み、
    /// 共通ダンスコントローラーのSRのクリップを差し替えて再生し、終わったら元の動きと表情に戻す
    /// </summary>
    public class CostumeSkillMotionSetter
    {
        private readonly AvatarParent avatarParent_;

        public CommonDanceControllerLoader commonDanceControlelrLoader_ { get; private set; }
        public StroyMotionLoader storyMotionLoader_ { get; private set; }
        public OutGameSRMotionLoader headOutGameSRMotionLoader_ { get; private set; }
        public OutGameSRMotionLoader bodyOutGameSRMotionLoader_ { get; private set; }
        public OutGameSRMotionLoader shoeOutGameSRMotionLoader_ { get; private set; }

        /// <summary>SRモーションが終わった時</summary>
        public Action onEndCostumeSkillAction_;

        /// <summary>衣装の位置ごとの読み込んだモーションと表情</summary>
        private Dictionary<CostumePosition, OutGameSRMotionLoader> skillLoaderDic_ = new Dictionary<CostumePosition, OutGameSRMotionLoader>();

        private RuntimeAnimatorController oldBodyController_;
        private RuntimeAnimatorController oldShoeController_;
        private RuntimeAnimatorController oldFacialController_;
        private bool isPlaying_;
        private float facialTime_;

        public CostumeSkillMotionSetter(AvatarParent avatarParent)
        {
            avatarParent_ = avatarParent;
            GameObject go = avatarParent.gameObject;
            commonDanceControlelrLoader_ = go.AddComponent<CommonDanceControllerLoader>();
            commonDanceControlelrLoader_.Initialize(null);
            storyMotionLoader_ = go.AddComponent<StroyMotionLoader>();
            storyMotionLoader_.Initialize(null);
            headOutGameSRMotionLoader_ = go.AddComponent<OutGameSRMotionLoader>();
            bodyOutGameSRMotionLoader_ = go.AddComponent<OutGameSRMotionLoader>();
            shoeOutGameSRMotionLoader_ = go.AddComponent<OutGameSRMotionLoader>();
        }

        /// <summary>読み込み終えた衣装のモーションを再生できるようにする</summary>
        public void InitailizeCostumeSkill(CostumePosition position)
        {
            OutGameSRMotionLoader loader = GetLoader(position);
            if (loader == null || loader.targetSR_MotionClip_ == null)
            {
                Debug.Log.Error("SR motion is not loaded: " + position);
                return;
            }
            skillLoaderDic_[position] = loader;
        }

        /// <summary>衣装のSRモーションを最後まで再生する</summary>
        public IEnumerator PlaySRMotion(CostumePosition position)
        {
            OutGameSRMotionLoader loader;
            AnimationClip originalClip = commonDanceControlelrLoader_.targetSR_L_A_MotionClip_;
            if (isPlaying_ || !skillLoaderDic_.TryGetValue(position, out loader) || originalClip == null)
            {
                yield break;
            }
            isPlaying_ = true;
            Animator body = avatarParent_.bodyAnimator_;
            Animator shoe = avatarParent_.shoeAnimator_;
            Animator facial = avatarParent_.facialAnimator_;
            oldBodyController_ = body.runtimeAnimatorController;
            oldShoeController_ = shoe.runtimeAnimatorController;
            oldFacialController_ = facial != null ? facial.runtimeAnimatorController : null;

            // 共通ダンスコントローラーのSRのクリップを衣装のモーションに差し替えて再生する
            body.runtimeAnimatorController = commonDanceControlelrLoader_.resultAnimatorController_;
            shoe.runtimeAnimatorController = commonDanceControlelrLoader_.resultAnimatorController_;
            avatarParent_.PlayAnimation(loader.targetSR_MotionClip_, new List<AnimationClip> { originalClip });
            if (facial != null && loader.resultFacialController_ != null)
            {
                facial.runtimeAnimatorController = loader.resultFacialController_;
            }
            avatarParent_.isActionFacial_ = false;
            AvatarParent.IsSRFacial = true;
            avatarParent_.timeProgress = 0f;
            facialTime_ = 0f;

            float endTime = loader.targetSR_MotionClip_.length;
            float time = 0f;
            while (isPlaying_ && time < endTime)
            {
                time += Time.deltaTime;
                yield return null;
            }
            if (!isPlaying_)
            {
                yield break;
            }
            isPlaying_ = false;
            if (onEndCostumeSkillAction_ != null)
            {
                onEndCostumeSkillAction_();
            }
        }

        /// <summary>SRの表情の経過時間を進める</summary>
        public void ExecuteCurrentFacialObjectUpdate(float deltaTime)
        {
            Animator facial = avatarParent_.facialAnimator_;
            if (!AvatarParent.IsSRFacial || facial == null)
            {
                return;
            }
            facialTime_ += deltaTime;
            facial.SetFloat("TimeProgress", facialTime_);
        }

        /// <summary>体の動きと表情をSRモーションの前に戻す</summary>
        public void ReSetAnimatorController()
        {
            ResetAnimationForDressUpAfter();
            SetFacialAnimatorOld();
        }

        /// <summary>体の動きだけをSRモーションの前に戻す (表情は SetFacialAnimatorOld で)</summary>
        public void ResetAnimationForDressUpAfter()
        {
            isPlaying_ = false;
            if (oldBodyController_ != null)
            {
                avatarParent_.bodyAnimator_.runtimeAnimatorController = oldBodyController_;
                oldBodyController_ = null;
            }
            if (oldShoeController_ != null)
            {
                avatarParent_.shoeAnimator_.runtimeAnimatorController = oldShoeController_;
                oldShoeController_ = null;
            }
        }

        /// <summary>表情をSRモーションの前に戻す</summary>
        public void SetFacialAnimatorOld()
        {
            if (oldFacialController_ != null && avatarParent_.facialAnimator_ != null)
            {
                avatarParent_.facialAnimator_.runtimeAnimatorController = oldFacialController_;
            }
            oldFacialController_ = null;
        }

        /// <summary>読み込んだものを捨てる</summary>
        public void Release()
        {
            ReSetAnimatorController();
            skillLoaderDic_.Clear();
            UnityEngine.Object.Destroy(commonDanceControlelrLoader_);
            UnityEngine.Object.Destroy(storyMotionLoader_);
            UnityEngine.Object.Destroy(headOutGameSRMotionLoader_);
            UnityEngine.Object.Destroy(bodyOutGameSRMotionLoader_);
            UnityEngine.Object.Destroy(shoeOutGameSRMotionLoader_);
        }

        private OutGameSRMotionLoader GetLoader(CostumePosition position)
        {
            switch (position)
            {
            case CostumePosition.HEAD: return headOutGameSRMotionLoader_;
            case CostumePosition.BODY: return bodyOutGameSRMotionLoader_;
            case CostumePosition.LEG: return shoeOutGameSRMotionLoader_;
            default: return null;
            }
        }
    }
}
