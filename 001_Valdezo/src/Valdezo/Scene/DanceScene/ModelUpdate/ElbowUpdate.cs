/*
 * Spreads forearm and hand twist onto intermediate roll bones. Start finds, by name in the
 * hierarchy under this object, any roll, forearm or hand transform not assigned in the inspector.
 * LateUpdate then sets each elbow roll's y angle to half its forearm's and each arm roll's x angle
 * to half its hand's. A bone that stays unresolved is skipped.
 */
using UnityEngine;

namespace Valdezo.Scene.DanceScene.ModelUpdate
{
    public class ElbowUpdate : MonoBehaviour
    {
        /// <summary>
        /// Bone names that Start searches for when the matching field is unassigned.
        /// </summary>
        public static readonly string ELBOW_ROLL_R = "elbow_roll_R";
        public static readonly string ELBOW_ROLL_L = "elbow_roll_L";
        public static readonly string RORE_ARM_R = "forearm_R";
        public static readonly string RORE_ARM_L = "forearm_L";
        public static readonly string ARM_ROLL_R = "arm_roll_R";
        public static readonly string ARM_ROLL_L = "arm_roll_L";
        public static readonly string HAND_R = "hand_R";
        public static readonly string HAND_L = "hand_L";
        public static readonly Vector3 YAxis = Vector3.up;

        public Transform elbowRollL_;
        public Transform elbowRollR_;
        public Transform forearmL_;
        public Transform forearmR_;
        public Transform arm_roll_R_;
        public Transform arm_roll_L_;
        public Transform hand_R_;
        public Transform hand_L_;

        void Start()
        {
            var root = transform;

            if (elbowRollL_ == null)
            {
                elbowRollL_ = FindTransform(root, ELBOW_ROLL_L);
            }
            if (elbowRollR_ == null)
            {
                elbowRollR_ = FindTransform(root, ELBOW_ROLL_R);
            }
            if (forearmL_ == null)
            {
                forearmL_ = FindTransform(root, RORE_ARM_L);
            }
            if (forearmR_ == null)
            {
                forearmR_ = FindTransform(root, RORE_ARM_R);
            }
            if (forearmL_ == null)
            {
                forearmL_ = FindTransform(root, RORE_ARM_L);
            }
            if (arm_roll_R_ == null)
            {
                arm_roll_R_ = FindTransform(root, ARM_ROLL_R);
            }
            if (arm_roll_L_ == null)
            {
                arm_roll_L_ = FindTransform(root, ARM_ROLL_L);
            }
            if (hand_R_ == null)
            {
                hand_R_ = FindTransform(root, HAND_R);
            }
            if (hand_L_ == null)
            {
                hand_L_ = FindTransform(root, HAND_L);
            }
        }

        void LateUpdate()
        {
            // Each side updates only when both of its bones were found, so a model that lacks one
            // bone still animates its other side.
            if (elbowRollL_ != null && forearmL_ != null)
            {
                UpdateRotation(elbowRollL_, forearmL_);
            }

            if (elbowRollR_ != null && forearmR_ != null)
            {
                UpdateRotation(elbowRollR_, forearmR_);
            }

            UpdateRollRotation(arm_roll_L_, hand_L_);
            UpdateRollRotation(arm_roll_R_, hand_R_);
        }

        /// <summary>
        /// 回転を合わせます。
        /// </summary>
        private void UpdateRotation(Transform elbow, Transform forearm)
        {
            if (elbow == null || forearm == null)
            {
                return;
            }

            // Unity reports Euler angles in the 0 to 360 range, so the angle is mapped to a signed
            // half: 90 becomes 45, and 300 (that is, -60) becomes -30.
            var elbowEulerAngles = elbow.localRotation.eulerAngles;
            var forearmEulerAngles = forearm.localRotation.eulerAngles;

            if ((forearmEulerAngles.y >= 0.0f) && (forearmEulerAngles.y <= 180.0f))
            {
                // 0 ～ 180°は2分割で0 ～ 90°に変換します。
                elbowEulerAngles.y = forearmEulerAngles.y * 0.5f;
            }
            else if (forearmEulerAngles.y > 180.0f)
            {
                // 181 ～ 360°は最大値から360°を引いた値を2で割ります。
                elbowEulerAngles.y = (forearmEulerAngles.y - 360.0f) * 0.5f;
            }

            // Only the y angle changes; x and z keep the elbow's current values.
            elbow.localEulerAngles = elbowEulerAngles;
        }

        private void UpdateRollRotation(Transform arm, Transform hand)
        {
            if (arm == null || hand == null)
            {
                return;
            }

            var armEulerAngles = arm.localRotation.eulerAngles;
            var handEulerAngles = hand.localRotation.eulerAngles;
            if ((handEulerAngles.x >= 0.0f) && (handEulerAngles.x <= 180.0f))
            {
                // 0 ～ 180°は2分割で0 ～ 90°に変換します。

                armEulerAngles.x = handEulerAngles.x * 0.5f;
            }
            else if (handEulerAngles.x > 180.0f)
            {
                // An angle above 180 is halved and offset by 180: a hand x of 300 (-60) gives 330,
                // the same orientation as -30, which matches the elbow method's result.
                armEulerAngles.x = 180.0f + handEulerAngles.x * 0.5f;
            }

            arm.localEulerAngles = armEulerAngles;
        }

        /// <summary>
        /// Depth-first search: checks the direct children first, then searches each child's subtree
        /// in order, returning the first match or null when no descendant has the name.
        /// </summary>
        protected Transform FindTransform(Transform targetTransform, string searchName)
        {
            Transform resultTransform = targetTransform.FindChild(searchName);

            if (resultTransform == null)
            {
                for (int i = 0; i < targetTransform.childCount; i++)
                {
                    resultTransform = FindTransform(targetTransform.GetChild(i), searchName);
                    if (resultTransform != null)
                    {
                        return resultTransform;
                    }
                }
            }
            return resultTransform;
        }
    }
}
