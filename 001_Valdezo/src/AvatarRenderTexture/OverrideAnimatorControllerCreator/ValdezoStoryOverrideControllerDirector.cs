using System.Collections.Generic;
using UnityEngine;

namespace AvatarRenderTexture.OverrideAnimatorControllerCreator
{
    /// <summary>
    /// Splits the story motions over override controllers of the base controller, one full set
    /// of base clips each, and cross-fades an animator to a motion by its flat index.
    /// </summary>
    public class ValdezoStoryOverrideControllerDirector
    {
        public List<AnimatorOverrideController> resultOverrideControllerList_ = new List<AnimatorOverrideController>();

        private List<AnimationClip> originalClipList_ = new List<AnimationClip>();

        /// <summary>
        /// Builds the controllers: target clip i replaces base clip i % base count in controller
        /// i / base count.
        /// </summary>
        public void CreateOverrideController(RuntimeAnimatorController originalAnimatorController,
            List<AnimationClip> overrideAnimationClipList, List<AnimationClip> originalClipList)
        {
            resultOverrideControllerList_.Clear();
            originalClipList_ = originalClipList;
            if (originalClipList == null || originalClipList.Count == 0 || overrideAnimationClipList == null)
            {
                return;
            }
            int clipCounter = 0;
            int divisionTimes = overrideAnimationClipList.Count / originalClipList.Count;
            for (int controllerCount = 0; controllerCount <= divisionTimes; controllerCount++)
            {
                var clipPairList = new List<AnimationClipPair>();
                for (; clipCounter < overrideAnimationClipList.Count; clipCounter++)
                {
                    if (originalClipList.Count * (controllerCount + 1) <= clipCounter) break;
                    var pair = new AnimationClipPair();
                    pair.originalClip = originalClipList[clipCounter % originalClipList.Count];
                    pair.overrideClip = overrideAnimationClipList[clipCounter];
                    clipPairList.Add(pair);
                }
                var controller = new AnimatorOverrideController();
                controller.runtimeAnimatorController = originalAnimatorController;
                controller.clips = clipPairList.ToArray();
                resultOverrideControllerList_.Add(controller);
            }
        }

        /// <summary>
        /// Cross-fades the animator to the motion, switching its controller when the motion lies
        /// in another one; returns the index of the controller now in use.
        /// </summary>
        public int ExecuteCrossFadeAnimation(int totalTargetMotionIndex, float transitionTime, Animator animator,
            int currentOverrideControllerIndex, int layerIndex)
        {
            if (animator == null || originalClipList_ == null || originalClipList_.Count == 0)
            {
                return currentOverrideControllerIndex;
            }
            int controllerIndex = totalTargetMotionIndex / originalClipList_.Count;
            int motionIndex = totalTargetMotionIndex % originalClipList_.Count;
            if (resultOverrideControllerList_.Count <= controllerIndex)
            {
                Valdezo.Debug.Log.Error("over overrideControllerCount: " + controllerIndex);
                return currentOverrideControllerIndex;
            }
            if (currentOverrideControllerIndex != controllerIndex)
            {
                animator.runtimeAnimatorController = resultOverrideControllerList_[controllerIndex];
            }
            animator.CrossFade(originalClipList_[motionIndex].name, transitionTime, layerIndex);
            return controllerIndex;
        }
    }
}
