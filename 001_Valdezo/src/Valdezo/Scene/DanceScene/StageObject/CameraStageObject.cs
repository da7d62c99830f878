/*
 * Positions an in-game camera animator for a resume time using the shared list of camera moves,
 * each with an end time and a parent index. Resuming takes the move index found for the resume
 * time and re-parents the camera through MayaCameraConverter. It then plays the matching numbered
 * clip at the fraction of that move already elapsed.
 */
using Valdezo.Debug;

namespace Valdezo.Scene.DanceScene.StageObject
{
    using Valdezo.ModelAssetBundleLoader.InGame.InGameCameraLoader;
    using UnityEngine;

    public class CameraStageObject : BaseStageObject
    {
        public override void OnStart()
        {
            base.OnStart();

            if (mayaCameraConverter_ == null)
            {
                mayaCameraConverter_ = GetComponent<MayaCameraConverter>();
            }
        }

        public override void ExecuteAnimatorParameterUpdate(float elapsedTime)
        {
            // Time advances here only while isStopUpdate_ is true, and no animator parameter or
            // state is saved.
            if (isStopUpdate_ == false)
            {
                return;
            }

            timeProgress_ += elapsedTime;
        }

        private MayaCameraConverter mayaCameraConverter_;

        public override void ExecuteResumeAnimation(float resumeTime)
        {
            var nextIndex = InGameCameraMoveList.Instance.FindIndex(resumeTime);

            // A negative index is replaced by its bitwise complement, so -3 becomes 2.
            if (nextIndex < 0)
            {
                nextIndex = ~nextIndex;
            }

            var moveStruct = InGameCameraMoveList.Instance.GetAt(nextIndex);

            // After the complement this case is index 0. The first move is timed from 0, so its
            // fraction is resumeTime over its end time and its clip is numbered 001.
            if (nextIndex <= 0)
            {
                mayaCameraConverter_.SetCameraParent(moveStruct.parentIndex_ - 1);

                var clipLength = nextIndex + 1;
                var clipName = clipLength.ToString("000") + "_" + "camera" + "_" + moveStruct.parentIndex_;

                animator_.Play(clipName, 0, resumeTime / moveStruct.endTime_);

                return;
            }

            mayaCameraConverter_.SetCameraParent(moveStruct.parentIndex_ - 1);

            var beforeMoveStruct = InGameCameraMoveList.Instance.GetAt(nextIndex - 1);

            // Later moves start where the previous one ended. With a previous end of 10, an end of
            // 30 and a resume at 15, the clip for index 2 is named 003_camera_ plus the parent
            // index. It plays from (15 - 10) / (30 - 10) = 0.25.
            var startTime = resumeTime - beforeMoveStruct.endTime_;
            var endTime = moveStruct.endTime_ - beforeMoveStruct.endTime_;
            var newClipName = (nextIndex + 1).ToString("000") + "_" + "camera" + "_" + moveStruct.parentIndex_;

            animator_.Play(newClipName, 0, startTime / endTime);
        }
    }
}
