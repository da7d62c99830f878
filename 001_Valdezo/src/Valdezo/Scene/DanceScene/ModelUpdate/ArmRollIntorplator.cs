/*
 * After animation each frame, copies half of each hand's quaternion x component into its arm roll
 * bone and half of each forearm's z component into its elbow roll bone. The other components of
 * the roll bones are left untouched.
 */
using UnityEngine;

namespace Valdezo.Scene.DanceScene.ModelUpdate
{
    public class ArmRollIntorplator : MonoBehaviour
    {
        public Transform armRollL_;
        public Transform armRollR_;
        public Transform handL_;
        public Transform handR_;
        public Transform elbowRollL_;
        public Transform elbowRollR_;
        public Transform foreArmL_;
        public Transform foreArmR_;

        void LateUpdate()
        {
            SetRotationX(ref armRollL_,ref handL_);
            SetRotationX(ref armRollR_,ref handR_);
            SetRotationZ(ref elbowRollL_, ref foreArmL_);
            SetRotationZ(ref elbowRollR_, ref foreArmR_);
        }

        private void SetRotationX(ref Transform targetTransform, ref Transform effectedTransform)
        {
            Quaternion localRotation = targetTransform.localRotation;
            // Only the x component is replaced: a hand x of 0.2 gives the arm roll an x of 0.1,
            // while its y, z and w keep their animated values.
            localRotation.x = effectedTransform.localRotation.x * 0.5f;
            targetTransform.localRotation = localRotation;
        }

        private void SetRotationZ(ref Transform targetTransform, ref Transform effectedTransform)
        {
            Quaternion localRotation = targetTransform.localRotation;
            localRotation.z = effectedTransform.localRotation.z * 0.5f;
            targetTransform.localRotation = localRotation;
        }
    }
}
