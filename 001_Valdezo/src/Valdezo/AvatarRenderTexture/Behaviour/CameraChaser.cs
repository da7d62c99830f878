using UnityEngine;

namespace Valdezo.AvatarRenderTexture.Behaviour
{
    /// <summary>
    /// Turns the avatar's head towards a target (the camera) while chasing is on, by at most
    /// maxDeltaDegree a frame.
    /// </summary>
    public class CameraChaser : MonoBehaviour
    {
        public bool isCameraChase_ = false;

        private Transform target_;
        private float maxDeltaDegree_;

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
            var lookRotation = Quaternion.LookRotation(target_.position - transform.position);
            float angle = Quaternion.Angle(transform.rotation, lookRotation);
            if (angle <= float.Epsilon)
            {
                return;
            }
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Mathf.Min(1f, maxDeltaDegree_ / angle));
        }
    }
}
