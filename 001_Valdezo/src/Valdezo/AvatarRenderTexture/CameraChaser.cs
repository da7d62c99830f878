/*
 * Each LateUpdate, while chasing is on and a target is set, turns its transform toward the target
 * by at most a set number of degrees. Because it runs after animation has posed the transform, the
 * turn starts from the animated rotation.
 */
using UnityEngine;

namespace Valdezo.AvatarRenderTexture
{
    /// <summary>
    /// 顔を対象(カメラ)へ向ける: アニメーションの向きから最大角度まで対象の方へ回す
    /// </summary>
    public class CameraChaser : MonoBehaviour
    {
        /// <summary>対象を追うかどうか</summary>
        public bool isCameraChase_;

        private Transform target_;
        private float maxDeltaDegree_;

        /// <summary>
        /// Nothing turns until this supplies a target; maxDeltaDegree is the largest turn in one
        /// frame.
        /// </summary>
        public void Initialize(Transform targetTransform, float maxDeltaDegree)
        {
            target_ = targetTransform;
            maxDeltaDegree_ = maxDeltaDegree;
        }

        void LateUpdate()
        {
            if (!isCameraChase_ || target_ == null)
            {
                return;
            }
            Quaternion current = transform.rotation;
            Quaternion look = Quaternion.LookRotation(target_.position - transform.position);
            float angle = Quaternion.Angle(current, look);
            // A zero angle means it already faces the target, and it also keeps the division below
            // from using zero.
            if (angle <= 0f)
            {
                return;
            }
            // The Slerp fraction caps the turn: 30 degrees off with a 10 degree limit gives 10 /
            // 30, so it turns 10 degrees; when it is within the limit the fraction is 1 and it
            // faces the target exactly.
            transform.rotation = Quaternion.Slerp(current, look, Mathf.Min(1f, maxDeltaDegree_ / angle));
        }
    }
}
