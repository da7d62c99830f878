/*
 * Drives a stage screen whose material shows one of a set of named textures, on top of the
 * per-layer state history kept by DanceStageObject. Initialize loads the textures into a
 * name-keyed table and assigns the animator controller. The two Change methods swap the material's
 * main texture by key and remember the key. Each recorded state change also stores both keys, so a
 * resume can put back the texture that was showing along with the animator state. OnLoopPoint
 * resets the time counter at every loop point after the first, and the resume path rescales the
 * requested time by the last stored loopPoint_.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valdezo.Scene.DanceScene.StageObject;
using Valdezo.Debug;

namespace Valdezo.Scene.DanceScene
{
    public class ScreenAnimationBehaviour : DanceStageObject
    {
        public Texture firstTexure_;
        public Texture secondTexture_;

        public string firstTextureKey_ { get; private set; }

        public string secondTextureKey_ { get; private set; }

        public float firstTextureRatio_;

        public float secondTextureRatio_;

        public Material targetMaterial_;

        /// <summary>
        /// Counter value captured at a loop point just before the counter is reset; stays 0 until
        /// the second loop point.
        /// </summary>
        private float loopPoint_;

        /// <summary>
        /// Becomes true after the first OnLoopPoint call, which only fires the trigger.
        /// </summary>
        private bool isFirstTime_;

        public Dictionary<string, Texture> textureDictionary_ = new Dictionary<string, Texture>();


        /// <summary>
        /// Keys are texture names, and Dictionary.Add throws if two textures share a name.
        /// animator_ must already be cached by OnStart.
        /// </summary>
        public void Initialize(List<Texture> textureList, RuntimeAnimatorController targetController)
        {
            int count = textureList.Count;

            for (int index = 0; index < count; ++index)
            {
                textureDictionary_.Add(textureList[index].name, textureList[index]);
            }

            animator_.runtimeAnimatorController = targetController;
        }

        public void ChangeFirstTexture(string key)
        {
            // A null, empty or unknown key leaves the texture, the key and the material unchanged.
            if (string.IsNullOrEmpty(key) || textureDictionary_.ContainsKey(key) == false)
            {
                return;
            }

            firstTexure_ = textureDictionary_[key];
            firstTextureKey_ = key;

            // Both Change methods write the same mainTexture slot, so whichever ran last is what
            // the material shows.
            targetMaterial_.mainTexture = firstTexure_;
        }

        public void ChangeSecondTexture(string key)
        {
            if (string.IsNullOrEmpty(key) || textureDictionary_.ContainsKey(key) == false)
            {
                return;
            }

            secondTexture_ = textureDictionary_[key];
            secondTextureKey_ = key;

            targetMaterial_.mainTexture = secondTexture_;
        }

        public void OnLoopPoint()
        {
            animator_.SetTrigger("NextLoop");

            if (isFirstTime_ == false)
            {
                isFirstTime_ = true;

                return;
            }

            // loopPoint_ takes the counter's value, which is the time since the previous reset, or
            // since the start at the second loop point. The counter is then zeroed and pushed to
            // the animator.
            loopPoint_ = timeProgress_;
            timeProgress_ = 0;
            animator_.SetFloat(TimeProgress, timeProgress_);
        }

        public override void ExecuteResumeAnimation(float resumeTime)
        {
            // Resume time becomes a multiple of the last loop length, e.g. 30 s resumed with a 20
            // s loop gives 1.5; loopPoint_ stays 0 until a second loop point, which leaves the
            // resume time unscaled rather than dividing by zero.
            var ratio = resumeTime;

            if (loopPoint_ != 0)
            {
                ratio = resumeTime / loopPoint_;
            }

            // Unlike the base resume, no layer is skipped here.
            for (int layerIndex = 0; layerIndex < maxLayerCount_; ++layerIndex)
            {
                try
                {
                    var stateInfo = GetAnimatorStateInfo(ratio, layerIndex);

                    animator_.speed = 1;

                    timeProgress_ = ratio;

                    if (isSetTimeProgress_)
                    {
                        animator_.SetFloat(TimeProgress, ratio);
                    }

                    if (stateInfo.parentTransform_ != null)
                    {
                        cachedChildTransform_.SetParent(stateInfo.parentTransform_, false);
                    }

                    // Textures go back in first-then-second order, so when both keys were saved
                    // the second texture ends up on the material.
                    if (string.IsNullOrEmpty(stateInfo.firstTextureName_) == false)
                    {
                        ChangeFirstTexture(stateInfo.firstTextureName_);
                    }

                    if (string.IsNullOrEmpty(stateInfo.secondTextureName_) == false)
                    {
                        ChangeSecondTexture(stateInfo.secondTextureName_);
                    }

                    // Play
                    var stateTime = ratio - stateInfo.startTime_;

                    // The offset into the state becomes a normalized time. With ratio 1.5, a state
                    // starting at 1.0 and a 2-second clip, play starts at 0.25; a zero clip length
                    // leaves the raw offset.
                    if (stateInfo.stateClipLength_ != 0)
                    {
                        stateTime = stateTime / stateInfo.stateClipLength_;
                    }

                    animator_.Play(stateInfo.stateNameFullPathHash_, layerIndex, stateTime);
                }
                catch (System.Exception exception)
                {
                    // An exception on one layer is logged and reported to SmartBeat, and the loop
                    // moves on to the next layer.
                    Log.Exception(exception);
                    SmartBeat.SmartBeat.addExtraData("InGameResumeAnimatorController", exception.Message);
                }
            }
        }

        /// <summary>
        /// Same ring-buffer append as the base method, but the new entry also records the current
        /// texture keys so ExecuteResumeAnimation can restore them.
        /// </summary>
        protected override void CheakEndIndex(float changeTime, ref AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            var newEndIndex = endIndexList_[layerIndex] + 1;

            // The next slot wraps to 0 past the end of the layer's list.
            newEndIndex = newEndIndex < stateInfoListList_[layerIndex].Count ? newEndIndex : 0;

            // When the next slot would be the oldest kept entry, a default entry is inserted at
            // the newest slot. This grows the list by one, and the start index moves up one.
            if (newEndIndex == startIndexList_[layerIndex])
            {
                Log.Error("保存ステートが同一になりました、事前に用意するステートが足りません");

                var dummyState = new DanceStageObject.StateInfoStruct();

                stateInfoListList_[layerIndex].Insert(endIndexList_[layerIndex], dummyState);

                ++startIndexList_[layerIndex];
            }

            // セットする
            var newState = stateInfoListList_[layerIndex][newEndIndex];
            newState.SetAnimatorStateValue(animatorStateInfo);
            newState.startTime_ = changeTime;
            newState.firstTextureName_ = firstTextureKey_;
            newState.secondTextureName_ = secondTextureKey_;

            if (cachedChildTransform_ != null)
            {
                newState.parentTransform_ = cachedChildTransform_.parent;
            }

            // StateInfoStruct is a value type, so the edited copy must be written back into the
            // list for the change to stick.
            stateInfoListList_[layerIndex][newEndIndex] = newState;

            // 終了時間を設定
            var oldState = stateInfoListList_[layerIndex][endIndexList_[layerIndex]];

            // The previous newest entry ends where the new one starts.
            oldState.endTime_ = changeTime;

            stateInfoListList_[layerIndex][endIndexList_[layerIndex]] = oldState;

            endIndexList_[layerIndex] = newEndIndex;
        }
    }
}
