/*
 * Orbits a camera Transform around a center point on a sphere, using a horizontal angle, an
 * elevation angle and a radius, and turns it to face a separate look-at point. Initialize derives
 * the angles and radius from the Transform's current local position. MoveTarget then adds swipe
 * deltas to the angles, wraps and limits them, and setTargetTransform writes the new position and
 * rotation. The elevation limits depend on the horizontal angle through the band values given to
 * SetLimitValue. When IK weighting is on, each placement also sets a LookAtIK weight derived from
 * the same two angles.
 */
using UnityEngine;
using RootMotion.FinalIK;
using Valdezo;
using Valdezo.ModelAssetBundleLoader.OutGame.DressUpAfter;

namespace Valdezo.Utility
{
    public class CameraMove
    {
        /// <summary> 後ろ方向へ移動した時にカメラの位置が大きくローテーションするのを防ぐ、カメラ位置のマージンシータ </summary>
        private const float BackMinThita_ = 0f;

        /// <summary>
        /// Horizontal angle in radians, measured from +X toward +Z; MoveTarget wraps it into [0,
        /// 2π).
        /// </summary>
        private float xzAngle_;
        /// <summary>
        /// Elevation angle in radians above the horizontal plane, as produced by Asin of the
        /// normalized offset's y.
        /// </summary>
        private float yAngle_;
        /// <summary>
        /// Orbit radius: the distance from moveOrigine_ to the Transform's local position.
        /// Initialize and ChangeTargetLength recompute it; MoveTarget never does.
        /// </summary>
        private float lengthValue_;

        /// <summary>
        /// Optional; when it is absent or disabled, setIkWeight leaves IK untouched.
        /// </summary>
        private LookAtIK lookAtIk_;

        /// <summary> Ｙ座標の最大角度 </summary>
        private float positionYangleMax_;

        /// <summary> IK開始位置のＹ座標の角度 </summary>
        private float positionYangleIKMax_;

        /// <summary> Ｙ座標の上限制限値 </summary>
        private float positionYangleLimit_;

        /// <summary> Ｙ座標の下限角度 </summary>
        private float positionYangleMin_;

        /// <summary> XZ角度でＹ座標の制限開始ポイント </summary>
        private float limitYangleByXZStart_;

        /// <summary> XZ角度でＹ座標の制限が最大になるポイント </summary>
        private float limitYangleByXZReachLimit_;

        /// <summary> XZ角度でＹ座標の下限をLimit値から徐々に減らしていく開始ポイント </summary>
        private float limitYangleByXZStartDecrease_;

        /// <summary> XZ角度でＹ座標の下限をLimit値から徐々に減らしていく終了ポイント </summary>
        private float limitYangleByXZEndDecrease_;

        /// <summary> XZ角度でＹ座標の下限をLimit値から徐々に減らしていく終了Tポイント、次回の3.14時空間での終了ポイントを表す </summary>
        private float limitYangleByXZEndDecreaseNext_;

        /// <summary>
        /// One full turn, used to wrap xzAngle_ and to shift it by one turn in the band check of
        /// MoveTarget.
        /// </summary>
        private readonly float Pi2_ = 2 * Mathf.PI;
        private readonly float PiHalf_ = Mathf.PI / 2;

        // スクリーンの向き
        public bool isPortrait_ { get; set; }

        /// <summary>
        /// Camera Transform that gets positioned and rotated. Initialize reads it, so it must be
        /// set, directly or through Initialize's target argument, before any other call.
        /// </summary>
        public Transform targetTransform_ { get; set; }

        /// <summary>
        /// Center of the orbit; the spherical offset is added to it.
        /// </summary>
        public Vector3 moveOrigine_ { get; set; }

        /// <summary>
        /// Point the camera faces. It can move away from moveOrigine_ when it is panned, and it is
        /// nudged along +Z when it would coincide with the camera.
        /// </summary>
        public Vector3 lookAt_ { get; set; }

        /// <summary>
        /// When true, each placement also pushes an IK weight; Initialize turns it on whenever a
        /// target is supplied.
        /// </summary>
        public bool isSetIkWeight_ { get; set; }

        /// <summary>
        /// 可動範囲制限情報の設定
        /// </summary>
        /// <param name="value"></param> 可動範囲制限情報
        public void SetLimitValue(LimitAngleInfomation.LimitAngleInfoStruct value)
        {
            this.positionYangleMax_ = value.positionYangleMax_;
            this.positionYangleIKMax_ = value.positionYangleIKMax_;
            this.positionYangleLimit_ = value.positionYangleLimit_;
            this.limitYangleByXZStart_ = value.limitYangleByXZStart_;
            this.limitYangleByXZReachLimit_ = value.limitYangleByXZReachLimit_;
            this.limitYangleByXZStartDecrease_ = value.limitYangleByXZStartDecrease_;
            this.limitYangleByXZEndDecrease_ = value.limitYangleByXZEndDecrease_;
            this.limitYangleByXZEndDecreaseNext_ = value.limitYangleByXZEndDecreaseNext_;
        }

        /// <summary>
        /// Recomputes the radius and angles from targetTransform_'s current local position. With a
        /// target, it derives both angles from the offset and places the camera without limit
        /// checks. With no target, it keeps the current xzAngle_, re-derives only the elevation,
        /// clamps it and goes through MoveTarget(0, 0) so the horizontal-angle bands apply too.
        /// Passing null for either argument keeps the previously stored Transform or IK component.
        /// </summary>
        public void Initialize(LookAtIK lookAtIk = null, Transform target = null)
        {
            if (target != null)
            {
                targetTransform_ = target;
                isSetIkWeight_ = true;
            }

            if (lookAtIk != null)
            {
                lookAtIk_ = lookAtIk;
            }

            // The radius is taken from the camera's current position, so re-initializing keeps its
            // distance to the center.
            Vector3 cameraPositionVector = targetTransform_.localPosition - moveOrigine_;
            lengthValue_ = cameraPositionVector.magnitude;
            if (target != null)
            {
                Vector3 cameraPositionVectorNormalized = cameraPositionVector.normalized;
                // Example: the normalized offset (0.6, 0, -0.8) gives xzLength 1 and Acos(0.6) ≈
                // 0.927. Since z is negative, the angle becomes 2π - 0.927 ≈ 5.356, whose cosine
                // is 0.6 and sine is -0.8, matching the offset.
                if (Mathf.Approximately(0, cameraPositionVectorNormalized.x) == false)
                {
                    // The Acos argument is x over the horizontal (XZ) length, so it stays within
                    // [-1, 1]. A NaN is still caught below and replaced by ±π/2.
                    float xzLength = new Vector2(cameraPositionVectorNormalized.x, cameraPositionVectorNormalized.z).magnitude;
                    xzAngle_ = cameraPositionVectorNormalized.z > 0 ? Mathf.Acos(cameraPositionVectorNormalized.x / xzLength) : Pi2_ - Mathf.Acos(cameraPositionVectorNormalized.x / xzLength);
                    if (float.IsNaN(xzAngle_))
                    {
                        xzAngle_ = (cameraPositionVectorNormalized.z > 0 ? 1f * PiHalf_ : 3f * PiHalf_);
                    }
                }
                else
                {
                    // When x is about 0 the offset points along ±Z, so the angle is π/2 for
                    // positive z and 3π/2 otherwise.
                    xzAngle_ = cameraPositionVectorNormalized.z > 0 ? 1f * PiHalf_ : 3f * PiHalf_;
                }

                // カメラターゲットの位置がルートの位置に既にあるとき、縦配置、反対向きにする
                if (Mathf.Approximately(lengthValue_, 0f) == false)
                {
                    // Asin of the normalized y gives the elevation directly, within [-π/2, π/2].
                    yAngle_ = Mathf.Asin(cameraPositionVectorNormalized.y);
                }
                else
                {
                    yAngle_ = 90f;
                }

                // Places the camera at the derived angles at once; unlike the no-target branch, no
                // elevation limits are applied here.
                setTargetTransform(xzAngle_, yAngle_, moveOrigine_);
            }
            else
            {
                Vector3 cameraPositionVectorNormalized = cameraPositionVector.normalized;
                // カメラターゲットの位置がルートの位置に既にあるとき、縦配置、反対向きにする
                if (Mathf.Approximately(lengthValue_, 0f) == false)
                {
                    yAngle_ = Mathf.Asin(cameraPositionVectorNormalized.y);
                }
                else
                {
                    yAngle_ = 90f;
                }

                // Clamps the re-derived elevation before MoveTarget applies the angle-dependent
                // bands.
                if (yAngle_ >= positionYangleMax_)
                {
                    yAngle_ = positionYangleMax_;
                }
                else if (yAngle_ <= positionYangleMin_)
                {
                    yAngle_ = positionYangleMin_;
                }

                // A zero move reapplies the bands and the clamp for the current angles and
                // repositions the camera.
                MoveTarget(0, 0);
            }
        }

        /// <summary>
        /// Only refreshes the radius from the current position. The camera is not repositioned
        /// until the next MoveTarget or Initialize.
        /// </summary>
        public void ChangeTargetLength()
        {
            Vector3 cameraPositionVector = targetTransform_.localPosition - moveOrigine_;
            lengthValue_ = cameraPositionVector.magnitude;
        }

        /// <summary>
        /// Adds deltas in radians to both angles, then limits the elevation and places the camera.
        /// Wrap examples: an xzAngle_ of 6.4 gives count 1 and becomes about 0.117, and 0.05 plus a
        /// delta of -0.1 gives -0.05, which becomes 2π - 0.05 ≈ 6.233. The negative branch restores
        /// the range only for results above -2π.
        /// </summary>
        public void MoveTarget(float xValue, float yValue)
        {
            xzAngle_ += xValue;
            if (xzAngle_ >= Pi2_)
            {
                int count = (int)(xzAngle_ / Pi2_);
                xzAngle_ -= Pi2_ * count;
            }
            else if (xzAngle_ <= 0.0f)
            {
                xzAngle_ = Pi2_ - Mathf.Abs(xzAngle_);
            }

            // The elevation is not wrapped; it is only capped by the steps below.
            yAngle_ += yValue;

            // 少し慣れないと意味不明だが、yAngleの値は-1.57から1.57となっているので、x+yで角度を数値化すると、円を画くことが分かる。
            // ＸＹ角度がｙ上限に到達していても動き続けるのは、最終描画で、yAngle_の値がｙ上限の値に丸められるためで、
            // yAngle_には制限の値が計算されて格納されているため、XZ角度がXZ開始角度に到達すると、yAngle_が動き出すようになる

            // 情報：1. 壁にめり込むのは、Ｙ角度がｙ上限に到達してからｘｚ角度がｘｚ開始角度に到達するまでの間（上の修正で、回避）
            //        2. XZ角度でY角度の上限を許可し、かつＹ角度は、カメラの端が肩の後ろを超えないように制限しているため
            if (xzAngle_ > limitYangleByXZStartDecrease_)
            {
                // Past limitYangleByXZStartDecrease_, the ceiling falls linearly from
                // positionYangleLimit_ there to positionYangleMin_ at limitYangleByXZEndDecrease_.
                // The elevation is only lowered to the ceiling, never raised.
                float displayUpperBorder = ((positionYangleMin_ - positionYangleLimit_) / (limitYangleByXZEndDecrease_ - limitYangleByXZStartDecrease_)) * (xzAngle_ - limitYangleByXZStartDecrease_) + positionYangleLimit_;
                yAngle_ = displayUpperBorder >= yAngle_ ? yAngle_ : displayUpperBorder;
            }
            else if (xzAngle_ > limitYangleByXZReachLimit_ && xzAngle_ < limitYangleByXZStartDecrease_)
            {
                // Between the reach-limit and start-decrease angles, the ceiling is a flat
                // positionYangleLimit_.
                yAngle_ = yAngle_ <= positionYangleLimit_ ? yAngle_ : positionYangleLimit_;
            }
            else if (xzAngle_ > limitYangleByXZStart_ && xzAngle_ < limitYangleByXZReachLimit_)
            {
                // Between the start and reach-limit angles, the ceiling rises linearly from
                // positionYangleMin_ to positionYangleLimit_. Example: start 1.0, reach 2.0, min
                // 0, limit 0.6 and xzAngle_ 1.5 give a ceiling of 0.6 × 0.5 + 0 = 0.3.
                float displayLowerBorder = ((positionYangleLimit_ - positionYangleMin_) / (limitYangleByXZReachLimit_ - limitYangleByXZStart_)) * (xzAngle_ - limitYangleByXZStart_) + positionYangleMin_;
                yAngle_ = displayLowerBorder >= yAngle_ ? yAngle_ : displayLowerBorder;
            }
            else if (xzAngle_ < limitYangleByXZEndDecreaseNext_) // 0ずれはOK
            {
                // Small angles just after the wrap are shifted by one full turn. This lets the
                // falling ceiling of the first band continue across 0 up to
                // limitYangleByXZEndDecreaseNext_.
                float xzAngleNext = xzAngle_ + Pi2_;
                float displayUpperBorder = ((positionYangleMin_ - positionYangleLimit_) / (limitYangleByXZEndDecrease_ - limitYangleByXZStartDecrease_)) * (xzAngleNext - limitYangleByXZStartDecrease_) + positionYangleLimit_;
                yAngle_ = displayUpperBorder >= yAngle_ ? yAngle_ : displayUpperBorder;
            }

            // Final clamp to [positionYangleMin_, positionYangleMax_], whatever band applied.
            if (yAngle_ >= positionYangleMax_)
            {
                yAngle_ = positionYangleMax_;
            }
            else if (yAngle_ <= positionYangleMin_)
            {
                yAngle_ = positionYangleMin_;
            }

            setTargetTransform(xzAngle_, yAngle_, moveOrigine_);
        }

        /// <summary>
        /// 実処理
        /// </summary>
        public float GetCurrentIKWeight()
        {
            // Returns the weight for the current angles without applying it to the IK solver.
            return calculateCurrentIKWeight(xzAngle_, yAngle_);
        }

        /// <param name="xzAngle"></param> (rad)XZ角度 
        /// <param name="yAngle"></param> (rad)Y角度
        private float calculateCurrentIKWeight(float xzAngle, float yAngle)
        {
            // The weight stays 1 for horizontal angles that fall in none of the three bands below.
            float currentIKweight = 1f;

            // 肩中心から半径ベクトルの縦軸角度がｚ軸マイナス方向45度（PI / 4 )から
            // ｚ軸プラス方向45度にかけて補正が入る。
            // 肩の後ろを、カメラの端が超えない・壁にめり込まない対応が主な処理である。
            if (xzAngle > 5.49778747558594f) // 2 * PI * 315 / 360
            {
                // Ramp across the last quarter turn. Example: xzAngle 5.8905 gives xzAngleMinus ≈
                // 0.3927, so the first term is 0.5, plus (positionYangleMax_ - yAngle) × 0.3927.
                float xzAngleMinus = xzAngle - 5.49778747558594f;
                currentIKweight = xzAngleMinus / (0.785398256778717f) + (positionYangleMax_ - yAngle) * xzAngleMinus;
            }
            else if (xzAngle > 3.92699098587036f && xzAngle < 5.49778747558594f) // 2 * PI * 225 / 360, 2 * PI * 315 / 360
            {
                currentIKweight = 0;
            }
            else if (xzAngle > 3.14159274101257f && xzAngle < 3.92699098587036f) // 2 * PI * 180 / 360, 2 * PI * 225 / 360
            {
                // Mirror ramp: the first term shrinks as the angle approaches 3.92699 and reaches
                // 0 there.
                float xzAnglePlus = 3.92699098587036f - xzAngle;
                currentIKweight = xzAnglePlus / (0.785398256778717f) + (positionYangleMax_ - yAngle) * xzAnglePlus;
            }

            if (yAngle > positionYangleIKMax_)
            {
                // Above positionYangleIKMax_, the weight is capped by a line falling from 1 at
                // IKMax to 0 at positionYangleMax_. For example, IKMax 0.5, Max 1.0 and yAngle
                // 0.75 give a cap of 0.5.
                float yAngleMinus = yAngle - positionYangleIKMax_;
                float yAngleMinusout = 1 - yAngleMinus / (positionYangleMax_ - positionYangleIKMax_); // カメラ位置Y座標が高い時は弱める
                currentIKweight = currentIKweight <= yAngleMinusout ? currentIKweight : yAngleMinusout;
            }

            return currentIKweight;
        }

        /// <summary>
        /// IKWeight値の設定
        /// </summary>
        private void setIkWeight(float xzAngle, float yAngle)
        {
            // No-op without an enabled IK component, so IK weighting can stay on when no IK is
            // present.
            if (lookAtIk_ == null || lookAtIk_.enabled == false)
            {
                return;
            }

            // カメラの位置ベクトルに対して垂直上手前側から表示した角度でIKWeightを調整
            float ikWeight = calculateCurrentIKWeight(xzAngle, yAngle);

            lookAtIk_.solver.SetIKPositionWeight(ikWeight);
        }

        /// <summary>
        /// Turns the camera at its current position toward lookAt_ without moving it, using the
        /// stored angles for the portrait up vector. CameraMoveInput calls it after panning the
        /// look-at point.
        /// </summary>
        public void CalculateDirection()
        {
            Vector3 targetTransformPosition = targetTransform_.localPosition;
            Vector3 cameraDirection = lookAt_ - targetTransformPosition;
            float distanceOfPoints = cameraDirection.magnitude;
            if (Mathf.Approximately(0, distanceOfPoints))
            {
                // A zero-length direction has no defined look rotation, so lookAt_ itself is
                // pushed 0.2 along +Z and stays moved.
                lookAt_ = new Vector3(lookAt_.x, lookAt_.y, lookAt_.z + 0.2f);
                cameraDirection = lookAt_ - targetTransformPosition;
                cameraDirection.Normalize();
            }
            else
            {
                cameraDirection /= distanceOfPoints;
            }

            if (isPortrait_)
            {
                // In portrait, the up vector starts from the point at horizontal angle xz + π and
                // elevation π/2 - y, offset by lookAt_ and normalized. Crossing it with the view
                // direction makes up perpendicular to the view rather than world up.
                Vector3 directionCross = new Vector3(lengthValue_ * Mathf.Cos(PiHalf_ - yAngle_) * Mathf.Cos(Mathf.PI + xzAngle_),
                                                     lengthValue_ * Mathf.Sin(PiHalf_ - yAngle_),
                                                     lengthValue_ * Mathf.Cos(PiHalf_ - yAngle_) * Mathf.Sin(Mathf.PI + xzAngle_));

                directionCross += lookAt_;
                directionCross.Normalize();
                directionCross = Vector3.Cross(directionCross, cameraDirection);
                targetTransform_.localRotation = Quaternion.LookRotation(cameraDirection, directionCross);
            }
            else
            {
                targetTransform_.localRotation = Quaternion.LookRotation(cameraDirection);
            }
        }

        /// <summary>
        /// Converts the angles to a position around the lookAt argument (callers pass
        /// moveOrigine_), then faces the lookAt_ field; the two points differ after panning.
        /// Setting the IK weight first makes it follow every placement.
        /// </summary>
        private void setTargetTransform(float xzAngle, float yAngle, Vector3 lookAt)
        {
            // IKWeightを設定
            if (isSetIkWeight_)
            {
                setIkWeight(xzAngle, yAngle);
            }

            // Example: radius 2, yAngle 0 and xzAngle π/2 give the offset (0, 0, 2), so the camera
            // sits 2 units along +Z from the center.
            Vector3 cameraNextPosition = new Vector3(lengthValue_ * Mathf.Cos(yAngle) * Mathf.Cos(xzAngle),
                                                 lengthValue_ * Mathf.Sin(yAngle),
                                                 lengthValue_ * Mathf.Cos(yAngle) * Mathf.Sin(xzAngle));

            cameraNextPosition += lookAt;
            targetTransform_.localPosition = cameraNextPosition;

            Vector3 cameraDirection = lookAt_ - cameraNextPosition;
            float distanceOfPoints = cameraDirection.magnitude;
            if (Mathf.Approximately(0, distanceOfPoints))
            {
                lookAt_ = new Vector3(lookAt_.x, lookAt_.y, lookAt_.z + 0.2f);
                cameraDirection = lookAt_ - cameraNextPosition;
                cameraDirection.Normalize();
            }
            else
            {
                cameraDirection /= distanceOfPoints;
            }

            if (isPortrait_)
            {
                Vector3 directionCross = new Vector3(lengthValue_ * Mathf.Cos(PiHalf_ - yAngle) * Mathf.Cos(Mathf.PI + xzAngle),
                                                     lengthValue_ * Mathf.Sin(PiHalf_ - yAngle),
                                                     lengthValue_ * Mathf.Cos(PiHalf_ - yAngle) * Mathf.Sin(Mathf.PI + xzAngle));

                directionCross += lookAt_;
                directionCross.Normalize();
                directionCross = Vector3.Cross(directionCross, cameraDirection);
                targetTransform_.localRotation = Quaternion.LookRotation(cameraDirection, directionCross);
            }
            else
            {
                targetTransform_.localRotation = Quaternion.LookRotation(cameraDirection);
            }
        }
    }
}
