/*
 * Records, for every layer of a dance animator, which state was playing and when, so that a later
 * resume can restart each layer in the right state at the right point. Each layer owns a ring of
 * StateInfoStruct slots with a start index (oldest) and an end index (newest).
 * ExecuteAnimatorParameterUpdate advances timeProgress_ and sets the animator's time parameter.
 * SaveState then compares each layer's current state hash with the newest entry, appends an entry
 * on a change, and drops entries that ended more than five seconds earlier. ExecuteResumeAnimation
 * looks up the entry covering the resume time and plays it at the matching normalized time. The
 * class also tracks a start/loop/end step animation on layer 1 and forwards motion-end events to
 * the stage manager. OnStart or ResetAnimatorInfo must run before any update or resume.
 */
using Valdezo.Debug;

namespace Valdezo.Scene.DanceScene.StageObject
{
    using System;
    using System.Collections.Generic;
    using Valdezo.Debug;
    using UnityEngine;

    /// <summary>
    /// ダンスを行なう Object
    /// </summary>
    public class DanceStageObject : BaseStageObject
    {
        /// <summary>
        /// One recorded state. startTime_ and endTime_ are on the timeProgress_ clock, and endTime_
        /// is filled in when the next state is recorded; the texture names are filled by
        /// ScreenAnimationBehaviour's override.
        /// </summary>
        public struct StateInfoStruct : System.IComparable<StateInfoStruct>
        {
            public float startTime_;
            public float endTime_;
            public int stateNameFullPathHash_;
            public float stateClipLength_;
            public float stateNormalizeTime_;
            public Transform parentTransform_;
            public string firstTextureName_;
            public string secondTextureName_;

            /// <summary>
            /// Copies the hash, normalized time and clip length; the caller sets the start and end
            /// times.
            /// </summary>
            public void SetAnimatorStateValue(AnimatorStateInfo stateInfo)
            {
                stateNormalizeTime_ = stateInfo.normalizedTime;
                stateNameFullPathHash_ = stateInfo.fullPathHash;
                stateClipLength_ = stateInfo.length;
            }

            public override string ToString()
            {
                // A destroyed or missing parent prints as null through Unity's object truth test.
                var name = parentTransform_ ? parentTransform_.name : null;

                return string.Format(
                    "[StateInfoStruct] startTime: {0}, endTime: {1}, hashName: {2}, clipLength: {3}, normalizeTime] {4}, parentTransform_: {5}, firstTextureName_: {6}, secondTextureName_: {7}",
                    startTime_, endTime_, stateNameFullPathHash_, stateClipLength_, stateNormalizeTime_, name,
                    firstTextureName_, secondTextureName_);
            }

            /// <summary>
            /// Orders entries by start time alone, so two entries with the same start compare
            /// equal.
            /// </summary>
            public int CompareTo(StateInfoStruct other)
            {
                return startTime_.CompareTo(other.startTime_);
            }
        }

        /// <summary>
        /// Comparer form of the same start-time ordering.
        /// </summary>
        protected class StateInfoStructCompare : IComparer<StateInfoStruct>
        {
            public int Compare(StateInfoStruct x, StateInfoStruct y)
            {
                return x.startTime_.CompareTo(y.startTime_);
            }
        }

        public bool isMainDanceAnimator_ { get; set; }

        /// <summary>
        /// Slots made per layer up front. The ring wraps inside them and grows only when the newest
        /// would overwrite the oldest.
        /// </summary>
        private const int MaxStateCount = 64;

        protected int maxLayerCount_;

        /// <summary>
        /// Per layer, slot of the oldest kept entry; -1 until the first SaveSate seeds slot 0.
        /// </summary>
        protected List<int> startIndexList_ = new List<int>();

        /// <summary>
        /// Per layer, slot of the newest entry, the one taken as playing now.
        /// </summary>
        protected List<int> endIndexList_ = new List<int>();

        /// <summary>
        /// Outer index is the animator layer; the inner list is that layer's ring of entries.
        /// </summary>
        public List<List<StateInfoStruct>> stateInfoListList_ = new List<List<StateInfoStruct>>();

        public bool isStepCharacterAnimation_;

        /// <summary>
        /// The end section is triggered by the StepLoopStart call that brings currentLoopCount_ up
        /// to this value.
        /// </summary>
        public int loopEndCount_;

        public float stepStartLength_;

        public float stepLoopLength_;

        /// <summary>
        /// Starts at -1 so the first StepLoopStart makes it 0.
        /// </summary>
        public int currentLoopCount_ = -1;

        /// <summary>
        /// Time inside the current step section, computed by SetStepTimeProgress and fed to the
        /// animator instead of timeProgress_ in step mode.
        /// </summary>
        public float stepTimeProgress_;

        /// <summary>
        /// Index of the layer named "SpecialLayer", which is skipped on resume; -1 when no such
        /// layer exists.
        /// </summary>
        protected int specialLayerIndex_ = -1;

        public StageManager stageManager_;

        /// <summary>
        /// Its parent is stored in each new entry and restored on resume.
        /// </summary>
        public Transform cachedChildTransform_;

        /// <summary>
        /// Set by ExecuteResumeAnimation and cleared by the next SaveSate, so only the first
        /// step-time calculation after a resume sees it.
        /// </summary>
        protected bool isResumeExecute_;

        /// <summary>
        /// Set by StepLoopStart. While it is false past the start section, updates keep forcing the
        /// "Loop" state.
        /// </summary>
        private bool isExecuteStepLoopStart_;

        public override void OnStart()
        {
            base.OnStart();

            // The layer count is fixed here, and the per-layer lists below follow it.
            maxLayerCount_ = animator_.layerCount;

            startIndexList_ = new List<int>(maxLayerCount_);
            endIndexList_ = new List<int>(maxLayerCount_);

            for (int layerIndex = 0; layerIndex < maxLayerCount_; layerIndex++)
            {
                var layerName = animator_.GetLayerName(layerIndex);

                if (layerName == "SpecialLayer")
                {
                    specialLayerIndex_ = layerIndex;
                }

                stateInfoListList_.Add(new List<StateInfoStruct>());

                for (int stateArrayIndex = 0; stateArrayIndex < MaxStateCount; stateArrayIndex++)
                {
                    stateInfoListList_[layerIndex].Add(new StateInfoStruct());
                }

                // -1 marks a layer with nothing recorded yet.
                startIndexList_.Add(-1);
                endIndexList_.Add(-1);
            }
        }

        /// <summary>
        /// Points the recorder at another animator and resets every layer's indices to -1, so the
        /// next SaveSate starts the history again from slot 0.
        /// </summary>
        public void ResetAnimatorInfo(Animator animator)
        {
            animator_ = animator;

            maxLayerCount_ = animator_.layerCount;

            if (startIndexList_ != null)
            {
                startIndexList_.Clear();
            }

            if (endIndexList_ != null)
            {
                endIndexList_.Clear();
            }

            startIndexList_ = new List<int>(maxLayerCount_);
            endIndexList_ = new List<int>(maxLayerCount_);

            for (int layerIndex = 0; layerIndex < maxLayerCount_; layerIndex++)
            {
                var layerName = animator.GetLayerName(layerIndex);

                if (layerName == "SpecialLayer")
                {
                    specialLayerIndex_ = layerIndex;
                }

                stateInfoListList_.Add(new List<StateInfoStruct>());

                for (int stateArrayIndex = 0; stateArrayIndex < MaxStateCount; stateArrayIndex++)
                {
                    stateInfoListList_[layerIndex].Add(new StateInfoStruct());
                }

                startIndexList_.Add(-1);
                endIndexList_.Add(-1);
            }
        }

        /// <summary>
        /// Each End method forwards to the stage manager when one is assigned and does nothing
        /// otherwise.
        /// </summary>
        public void EndMotion()
        {
            if (stageManager_ != null)
            {
                stageManager_.OnModelGameEndMotionEnd();
            }
        }

        public void EndCostumeSkillMotion()
        {
            if (stageManager_ != null)
            {
                stageManager_.OnModelCotusmeSkillMotionEnd();
            }
        }

        public void EndDanceMotion()
        {
            if (stageManager_ != null)
            {
                stageManager_.OnModelDanceMotionEnded();
            }
        }

        /// <summary>
        /// Measures the step start section from layer 1. The longest clip playing there becomes
        /// stepStartLength_, so clips of 1.2 and 2.0 seconds give 2.0, and the value is passed to
        /// the stage manager.
        /// </summary>
        public void StepStartStart()
        {
            var animatorClipInfo = animator_.GetCurrentAnimatorClipInfo(1);

            if (animatorClipInfo != null)
            {
                var length = animatorClipInfo.Length;

                for (int index = 0; index < length; ++index)
                {
                    if (index == 0)
                    {
                        stepStartLength_ = animatorClipInfo[index].clip.length;

                        continue;
                    }

                    if (stepStartLength_ <= animatorClipInfo[index].clip.length)
                    {
                        stepStartLength_ = animatorClipInfo[index].clip.length;
                    }
                }
            }
            else
            {
                // The next state's clips are read only when the current clip info is null; an
                // empty array leaves stepStartLength_ unchanged.
                var nextAnimatorClipInfo = animator_.GetNextAnimatorClipInfo(1);

                if (nextAnimatorClipInfo != null)
                {
                    var length = nextAnimatorClipInfo.Length;

                    for (int index = 0; index < length; ++index)
                    {
                        if (index == 0)
                        {
                            stepStartLength_ = nextAnimatorClipInfo[index].clip.length;

                            continue;
                        }

                        if (stepStartLength_ <= nextAnimatorClipInfo[index].clip.length)
                        {
                            stepStartLength_ = nextAnimatorClipInfo[index].clip.length;
                        }
                    }
                }
            }

            if (stageManager_ != null)
            {
                stageManager_.SetHeadDanceObjectStepStartLength(stepStartLength_);
            }
        }

        /// <summary>
        /// Length of the state that layer 1 is moving into, captured while a transition is running.
        /// </summary>
        float nextStateLength_;

        void ForcePlayLoopMotion()
        {
            if (animator_ != null)
            {
                if (animator_.IsInTransition(1) == false)
                {
                    // Normalized point in the loop. 5 seconds of progress with a 3-second start
                    // section and a 4-second loop gives (5 - 3) / 4 = 0.5; the result is 0 before
                    // any length is captured.
                    var ratio = ((nextStateLength_) == 0) ? 0 : (timeProgress_ - stepStartLength_) / nextStateLength_;

                    animator_.Play("Loop", 1, ratio);
                }
                else
                {
                    // During a transition the loop is not forced; only the target length is kept
                    // for later calls.
                    nextStateLength_ = animator_.GetNextAnimatorStateInfo(1).length;
                }
            }
        }

        /// <summary>
        /// Forced loop playback is allowed for an object with a stage manager or for the main dance
        /// animator.
        /// </summary>
        bool isJudgeExecuteFocePlayLoopMotion()
        {
            if (stageManager_ != null)
            {
                return true;
            }

            if (isMainDanceAnimator_ == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 無限ダンスごとのLoopのスタート
        /// </summary>
        public void StepLoopStart()
        {
            // Marks the loop as started, which stops the forced "Loop" playback in
            // ExecuteAnimatorParameterUpdate.
            isExecuteStepLoopStart_ = true;

            // 現在反映されているStateの情報取得
            var stateInfo = animator_.GetCurrentAnimatorStateInfo(1);

            // 時間の保存
            stepLoopLength_ = stateInfo.length;
            // Layer 1's current state length becomes the loop unit used by SetStepTimeProgress.
            currentLoopCount_++;

            if (stageManager_ != null)
            {
                stageManager_.SetHeadAnimatorTriger("StartLoop");
                stageManager_.SetHeadDanceObjectStepLoopUnitLength(stepLoopLength_);
            }

            // With loopEndCount_ 3, the calls give counts 0, 1 and 2 and return here. The fourth
            // call reaches 3 and fires the end triggers on this animator and the head.
            if (currentLoopCount_ < loopEndCount_)
            {
                // 何もしなくてok
                return;
            }

            // Loopじゃなくて End
            animator_.SetTrigger("EndStart");

            if (stageManager_ != null)
            {
                stageManager_.SetHeadAnimatorTriger("StartEnd");
            }
        }

        public void StepEndStart()
        {
        }

        void SetStepTimeProgress()
        {
            // Outside step mode, or before the start section ends, the step time equals the total
            // time.
            stepTimeProgress_ = timeProgress_;

            if (isStepCharacterAnimation_ == false || timeProgress_ <= stepStartLength_)
            {
                return;
            }

            // timeとStepStartとStepLoopの計算
            stepTimeProgress_ -= stepStartLength_;

            // stepLoop
            if (stepLoopLength_ > 0)
            {
                // Subtracts the start section and each completed loop. 13 seconds with a 4-second
                // start, 5-second loops and a count of 2 gives 13 - 4 - 10 = -1.
                var loopCount = currentLoopCount_ > 0 ? currentLoopCount_ : 0;

                stepTimeProgress_ -= loopCount * stepLoopLength_;

                // A negative result right after a resume steps the count back by one. The example
                // above becomes 13 - 4 - 5 = 4 with a count of 1.
                if (stepTimeProgress_ < 0 && isResumeExecute_)
                {
                    isResumeExecute_ = false;

                    --currentLoopCount_;

                    loopCount = currentLoopCount_ > 0 ? currentLoopCount_ : 0;

                    stepTimeProgress_ = timeProgress_ - stepStartLength_ - loopCount * stepLoopLength_;
                }
            }
        }

        void GotoLoopMotion()
        {
            if (animator_ != null)
            {
                animator_.SetTrigger("GotoLoop");
            }
        }

        public override void ExecuteAnimatorParameterUpdate(float elapsedTime)
        {
            // When stopped, neither the time, the animator nor the history moves.
            if (isStopUpdate_ == true)
            {
                return;
            }

            timeProgress_ += elapsedTime;

            // Step time must be computed before the parameter below reads it, and before SaveState
            // clears isResumeExecute_.
            SetStepTimeProgress();

            if (animator_ != null)
            {
                // Forces the "Loop" state only in step mode, after the start section, before
                // StepLoopStart has run, and when a stage manager or the main-animator flag
                // permits it.
                if (isStepCharacterAnimation_ == true && isJudgeExecuteFocePlayLoopMotion() == true && stepStartLength_ > 0 &&
                    timeProgress_ > stepStartLength_ && isExecuteStepLoopStart_ == false)
                {
                    ForcePlayLoopMotion();
                }

                // Plain objects get the total time and step objects get the time inside the
                // current section; neither is set without a controller.
                if (isSetTimeProgress_ && isStepCharacterAnimation_ == false &&
                    animator_.runtimeAnimatorController != null)
                {
                    animator_.SetFloat(TimeProgress, timeProgress_);
                }
                else if (isSetTimeProgress_ && animator_.runtimeAnimatorController != null)
                {
                    animator_.SetFloat(TimeProgress, stepTimeProgress_);
                }

                // Records any state change on every layer; this also clears isResumeExecute_.
                SaveState();
            }
        }

        public override void SaveState()
        {
            for (int layerIndex = 0; layerIndex < maxLayerCount_; layerIndex++)
            {
                SaveSate(layerIndex);
            }
        }

        /// <summary>
        /// Returns the entry playing at resumeTime: the last kept entry that starts before it, the
        /// oldest when the time precedes them all, and the newest when it is later than every
        /// start. A time equal to an entry's start picks the entry before it. A layer missing from
        /// the index lists yields a default entry with hash 0.
        /// </summary>
        public StateInfoStruct GetAnimatorStateInfo(float resumeTime, int layerIndex)
        {
            if (startIndexList_.Count <= layerIndex)
            {
                Log.Warning("startIndexList_ is Not have LayerIndex...");

                return new StateInfoStruct();
            }

            if (endIndexList_.Count <= layerIndex)
            {
                Log.Warning("endIndexList_ is Not have LayerIndex...");

                return new StateInfoStruct();
            }

            var startIndex = startIndexList_[layerIndex];

            // A negative start means nothing was recorded for this layer; it is only reported, and
            // the lookup continues.
            if (startIndex < 0)
            {
                var message = "startIndex is negative: " + startIndex + "layerIndex: " + layerIndex + " resumeTime: " + resumeTime;
                Log.Warning(message);
                SmartBeat.SmartBeat.addExtraData("InGameResumeAnimatorController", message);
            }

            // Start above end means the ring has wrapped. Kept entries run from startIndex to the
            // list's last slot, then from slot 0 to the end index.
            if (startIndex > endIndexList_[layerIndex])
            {
                // endIndex の方が小さい場合、endIndexより後のStateから有効になるため。
                var endIndex = stateInfoListList_[layerIndex].Count - 1;

                if (stateInfoListList_[layerIndex].Count <= endIndex)
                {
                    var message = "stateInfoListList_[" + layerIndex + "] dont have enogh State: " + endIndex + " resumeTime: " + resumeTime;
                    Log.Warning(message);
                    SmartBeat.SmartBeat.addExtraData("InGameResumeAnimatorController", message);

                    return new StateInfoStruct();
                }

                // First scans the older part. Take slots 60 to 63 starting at 100, 110, 120 and
                // 130, and slots 0 to 2 at 140, 150 and 160: a resume at 125 stops at slot 63 and
                // returns slot 62.
                for (int startToLatestArrayIndex = startIndex; startToLatestArrayIndex <= endIndex; ++startToLatestArrayIndex)
                {
                    var latestState = stateInfoListList_[layerIndex][startToLatestArrayIndex];
                    var latestStateStartTime = latestState.startTime_;

                    if (resumeTime <= latestStateStartTime)
                    {
                        return startToLatestArrayIndex > startIndex
                            ? stateInfoListList_[layerIndex][startToLatestArrayIndex - 1]
                            : stateInfoListList_[layerIndex][startIndex];
                    }
                }

                var addStateCount = 0;

                if (stateInfoListList_[layerIndex].Count <= endIndexList_[layerIndex])
                {
                    var message = "stateInfoListList_[" + layerIndex + "] dont have enogh State. endIndexList_ [layerIndex]: " +
                        endIndexList_[layerIndex] + " resumeTime: " + resumeTime;

                    Log.Warning(message);
                    SmartBeat.SmartBeat.addExtraData("InGameResumeAnimatorController", message);

                    return new StateInfoStruct();
                }

                // Then scans the newer part. A resume at 145 stops at slot 1 and returns slot 0,
                // while a resume at 135 stops at slot 0 and returns the list's last slot, the
                // entry at 130.
                for (int zeroToEndArrayIndex = 0; zeroToEndArrayIndex <= endIndexList_[layerIndex]; ++zeroToEndArrayIndex)
                {
                    var latestState = stateInfoListList_[layerIndex][zeroToEndArrayIndex];
                    var latestStateStartTime = latestState.startTime_;

                    if (resumeTime <= latestStateStartTime)
                    {
                        return zeroToEndArrayIndex > 0
                            ? stateInfoListList_[layerIndex][zeroToEndArrayIndex - 1]
                            : stateInfoListList_[layerIndex][endIndex];
                    }
                }

                if (endIndex < 0)
                {
                    var message = "endIndex is negative. layerIndex: " + layerIndex + " endIndex: " + endIndex + " resumeTime: " + resumeTime;

                    Log.Warning(message);
                    SmartBeat.SmartBeat.addExtraData("InGameResumeAnimatorController", message);
                }

                // Here resumeTime is later than every saved start, so the newest entry, at
                // endIndexList_, is returned.
                return stateInfoListList_[layerIndex][endIndexList_[layerIndex]];
            }

            // startIndex の方が小さい、startIndexよりendIndex の方が後のStateになるはず..
            {
                // Unwrapped case: kept entries run in order from startIndex to endIndex.
                var endIndex = endIndexList_[layerIndex];

                if (stateInfoListList_[layerIndex].Count <= endIndex)
                {
                    var message = "stateInfoListList_[" + layerIndex + "] dont have enogh State: " + endIndex + " resumeTime: " + resumeTime;
                    Log.Warning(message);
                    SmartBeat.SmartBeat.addExtraData("InGameResumeAnimatorController", message);

                    return new StateInfoStruct();
                }

                for (int startArrayIndex = startIndex; startArrayIndex <= endIndex; ++startArrayIndex)
                {
                    var latestState = stateInfoListList_[layerIndex][startArrayIndex];
                    var latestStateStartTime = latestState.startTime_;

                    if (resumeTime <= latestStateStartTime)
                    {
                        return startArrayIndex > startIndex
                            ? stateInfoListList_[layerIndex][startArrayIndex - 1]
                            : stateInfoListList_[layerIndex][startIndex];
                    }
                }

                if (stateInfoListList_[layerIndex].Count <= endIndex)
                {
                    var message = "stateInfoListList_[" + layerIndex + "] is Not have State...?: " + endIndex +
                        " resumeTime: " + resumeTime;
                    Log.Warning(message);
                    SmartBeat.SmartBeat.addExtraData("InGameResumeAnimatorController", message);

                    return new StateInfoStruct();
                }

                if (endIndex < 0)
                {
                    var message = "endIndex is negative: " + endIndex + " resumeTime: " + resumeTime;

                    Log.Warning(message);
                    SmartBeat.SmartBeat.addExtraData("InGameResumeAnimatorController", message);

                    return new StateInfoStruct();
                }

                // The resume time is later than every start, so the newest entry is the one
                // playing.
                return stateInfoListList_[layerIndex][endIndex];
            }
        }

        /// <summary>
        /// Restores every layer except the special one to the state recorded for resumeTime.
        /// </summary>
        public override void ExecuteResumeAnimation(float resumeTime)
        {
            // Resuming before the start section ends clears the loop-started flag, so forced loop
            // playback works again once the start section passes.
            if (isExecuteStepLoopStart_ == true && stepStartLength_ > 0 && resumeTime < stepStartLength_)
            {
                isExecuteStepLoopStart_ = false;
            }

            // Lets the next SetStepTimeProgress step the loop count back by one if the step time
            // comes out negative.
            isResumeExecute_ = true;

            for (int layerIndex = 0; layerIndex < maxLayerCount_; ++layerIndex)
            {
                if (specialLayerIndex_ == layerIndex)
                {
                    Log.Debug("SpecialLayer Skipp");

                    continue;
                }

                try
                {
                    var stateInfo = GetAnimatorStateInfo(resumeTime, layerIndex);

                    animator_.speed = 1;

                    // 更新が走っている
                    timeProgress_ = resumeTime;

                    if (isStepCharacterAnimation_ == true && timeProgress_ <= stepStartLength_ &&
                        isExecuteStepLoopStart_ == true)
                    {
                        isExecuteStepLoopStart_ = false;
                    }

                    // The raw resume time is sent even in step mode; the next unstopped update
                    // with a controller replaces it with the step time.
                    if (isSetTimeProgress_)
                    {
                        animator_.SetFloat(TimeProgress, resumeTime);
                    }

                    // Re-parents the cached child to where it was when the state was recorded.
                    if (stateInfo.parentTransform_ != null)
                    {
                        cachedChildTransform_.SetParent(stateInfo.parentTransform_, false);
                    }

                    // Play
                    var stateTime = resumeTime - stateInfo.startTime_;

                    // The offset into the state becomes a normalized time. Resuming at 12 in a
                    // state that began at 10 with a 4-second clip plays from 0.5; a zero clip
                    // length leaves the offset in seconds.
                    if (stateInfo.stateClipLength_ != 0)
                    {
                        stateTime = stateTime / stateInfo.stateClipLength_;
                    }

                    animator_.Play(stateInfo.stateNameFullPathHash_, layerIndex, stateTime);
                }
                catch (Exception exception)
                {
                    // An exception on one layer is logged and reported to SmartBeat, and the loop
                    // moves on to the next layer.
                    Log.Exception(exception);
                    SmartBeat.SmartBeat.addExtraData("InGameResumeAnimatorController", exception.Message);
                }
            }
        }

        /// <summary>
        /// Records a state change on one layer. The first call seeds slot 0; after that, nothing is
        /// written while the state hash matches the newest entry, and a new hash appends an entry
        /// and may trim old ones.
        /// </summary>
        protected void SaveSate(int layerIndex)
        {
            // Clearing here means isResumeExecute_ survives only until the first save after a
            // resume.
            isResumeExecute_ = false;

            var stateInfo = animator_.GetCurrentAnimatorStateInfo(layerIndex);

            if (startIndexList_[layerIndex] == -1)
            {
                // 初回時
                var stateInfoStructSatrt = stateInfoListList_[layerIndex][0];

                // The seed entry takes the longest clip on the layer as its length, rather than
                // the state's length, and gets start time 0.
                var clipInfo = animator_.GetCurrentAnimatorClipInfo(layerIndex);

                if (clipInfo != null)
                {
                    var length = clipInfo.Length;

                    for (int index = 0; index < length; ++index)
                    {
                        if (index == 0)
                        {
                            stateInfoStructSatrt.stateClipLength_ = clipInfo[index].clip.length;

                            continue;
                        }

                        if (stateInfoStructSatrt.stateClipLength_ <= clipInfo[index].clip.length)
                        {
                            stateInfoStructSatrt.stateClipLength_ = clipInfo[index].clip.length;
                        }
                    }
                }

                stateInfoStructSatrt.stateNameFullPathHash_ = stateInfo.fullPathHash;
                stateInfoStructSatrt.stateNormalizeTime_ = stateInfo.normalizedTime;
                stateInfoStructSatrt.startTime_ = 0;

                stateInfoListList_[layerIndex][0] = stateInfoStructSatrt;

                //  startIndex/EndIndex は指定する
                startIndexList_[layerIndex] = 0;
                endIndexList_[layerIndex] = 0;

                return;
            }

            var endInfoStruct = stateInfoListList_[layerIndex][endIndexList_[layerIndex]];

            // 前回と同一ステートだった場合
            if (endInfoStruct.stateNameFullPathHash_ == stateInfo.fullPathHash)
            {
                // A stored length below 0.033 or above 10000 is replaced from the current state;
                // otherwise the entry is left as it is.
                if (endInfoStruct.stateClipLength_ < 0.033f || endInfoStruct.stateClipLength_ > 10000)
                {
                    endInfoStruct.SetAnimatorStateValue(stateInfo);

                    stateInfoListList_[layerIndex][endIndexList_[layerIndex]] = endInfoStruct;
                }

                return;
            }

            // createChangeTime は実際の時間から遅れを差し引かなければならない...
            float createChangeTime = timeProgress_;

            // The state began before this frame, so the time already spent in it is subtracted. At
            // 20 seconds, with normalized time 0.25 on a 2-second state, the change is placed at
            // 19.5. With a zero length, the normalized time itself is subtracted.
            float createDeleyTime = 0;

            if (stateInfo.length == 0)
            {
                createDeleyTime = stateInfo.normalizedTime;
            }
            else
            {
                createDeleyTime = stateInfo.normalizedTime * stateInfo.length;
            }

            createChangeTime -= createDeleyTime;

            // 状態変更時に行なわれる動作
            CheakEndIndex(createChangeTime, ref stateInfo, layerIndex);
            // The end index must move first. After seeding, start and end are both slot 0, and
            // CheakStartIndex returns at once while they are equal.
            CheakStartIndex(createChangeTime, layerIndex);
        }

        /// <summary>
        /// Moves the start index forward while the oldest entry ended more than 5 seconds before
        /// changeTime, wrapping at the list's end. With a change at 20 and the oldest entry ending
        /// at 12, start advances; if the next entry ended at 16, it stops there.
        /// </summary>
        protected void CheakStartIndex(float changeTime, int layerIndex)
        {
            // Nothing is trimmed while only one entry is kept.
            if (endIndexList_[layerIndex] == startIndexList_[layerIndex])
            {
                return;
            }

            // lastIndex is the slot before the newest, wrapping to the last slot when the newest
            // is slot 0.
            int lastIndex = endIndexList_[layerIndex] != 0 ? endIndexList_[layerIndex] - 1 : stateInfoListList_[layerIndex].Count - 1;

            float checkTime;

            // 開始時点に列を合わせる
            {
                var stateInfoStruct = stateInfoListList_[layerIndex][startIndexList_[layerIndex]];
                checkTime = stateInfoStruct.endTime_;
            }

            while (changeTime - checkTime > 5f)
            {
                // もし一致していたら終了 ..?
                if (lastIndex == checkTime)
                {
                    break;
                }

                // でなければindexをすすめる
                startIndexList_[layerIndex] = startIndexList_[layerIndex] + 1;
                startIndexList_[layerIndex] = startIndexList_[layerIndex] < stateInfoListList_[layerIndex].Count
                                                ? startIndexList_[layerIndex] : 0;

                // 進めた位置の時間を調べる
                checkTime = stateInfoListList_[layerIndex][startIndexList_[layerIndex]].endTime_;
            }
        }

        /// <summary>
        /// Appends the new state after the newest entry and closes that entry. The next slot,
        /// wrapping to 0, gets the state's hash, length and normalized time, startTime_ =
        /// changeTime and the cached child's parent. The old newest entry gets endTime_ =
        /// changeTime.
        /// </summary>
        protected virtual void CheakEndIndex(float changeTime, ref AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            var newEndIndex = endIndexList_[layerIndex] + 1;

            newEndIndex = newEndIndex < stateInfoListList_[layerIndex].Count ? newEndIndex : 0;

            // When the next slot is the oldest kept entry, a default entry is inserted at the
            // newest slot. This grows the list by one, and the start index moves up one.
            if (newEndIndex == startIndexList_[layerIndex])
            {
                Log.Error("保存ステートが同一になりました、事前に用意するステートが足りません");

                var dummyState = new StateInfoStruct();

                stateInfoListList_[layerIndex].Insert(endIndexList_[layerIndex], dummyState);

                ++startIndexList_[layerIndex];
            }

            // セットする
            var newState = stateInfoListList_[layerIndex][newEndIndex];
            newState.SetAnimatorStateValue(animatorStateInfo);
            newState.startTime_ = changeTime;

            if (cachedChildTransform_ != null)
            {
                newState.parentTransform_ = cachedChildTransform_.parent;
            }

            // Entries are value types, so each edited copy is written back to the list.
            stateInfoListList_[layerIndex][newEndIndex] = newState;

            // 終了時間を設定
            var oldState = stateInfoListList_[layerIndex][endIndexList_[layerIndex]];

            oldState.endTime_ = changeTime;

            stateInfoListList_[layerIndex][endIndexList_[layerIndex]] = oldState;

            endIndexList_[layerIndex] = newEndIndex;
        }
    }
}
