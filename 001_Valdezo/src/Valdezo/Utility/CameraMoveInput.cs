/*
 * Turns per-frame touch input into camera motion on a CameraMove instance it owns. When enabled,
 * Update sends one finger to an orbit swipe and two or more fingers to a gesture that either zooms
 * along the camera's view axis or pans the look-at point. Touch positions are scaled by bias_ from
 * pixels into radians or world units. Each handler keeps the previous frame's positions, so motion
 * follows per-frame deltas. Initialize must run before touches are processed, SetLimitValue
 * supplies the distance and angle limits, and callers can hook touch start and end through the two
 * Action properties.
 */
using Valdezo.Debug;
using Valdezo.ModelAssetBundleLoader.OutGame.DressUpAfter;
using RootMotion.FinalIK;
using System;
using UnityEngine;
using Input = UnityEngine.Input;

namespace Valdezo.Utility
{
    public class CameraMoveInput : MonoBehaviour
    {
        /// <summary>
        /// Gesture phase; the one-finger handler reads it to detect a move that did not start with
        /// its own Began.
        /// </summary>
        private enum TouchState
        {
            None,           // 非タップ状態
            OneBeginTouch,  // シングルタッチ開始
            OneMove,        // シングルタッチ移動中
            OneEnd,         // シングルタッチ終了
            TowBeginTouch, // マルチタッチ開始
            TowMove,       // マルチタッチ移動中
            TowEnd,        // マルチタッチ終了
        }

        /// <summary>
        /// カメラの位置制御クラス
        /// </summary>
        private CameraMove cameraMover_ = new CameraMove();

        /// <summary>
        /// 画面サイズとタッチ量のバイアス
        /// </summary>
        private float bias_ = 0.003f;

        /// <summary>
        /// Invoked with the first finger's screen position when a gesture starts; optional.
        /// </summary>
        public Action<Vector2> touchBeginAction_ { get; set; }

        /// <summary>
        /// Invoked with the first finger's position when a gesture ends or is canceled; optional.
        /// </summary>
        public Action<Vector2> toucEndAction_ { get; set; }

        private TouchState currentTouchState_ = TouchState.None;

        /// <summary>
        /// Previous frame's position of the first finger; swipe deltas are measured from it.
        /// </summary>
        private Vector3 moveBeginPoint_ = new Vector3(0, 0, 0);

        /// <summary>
        /// Previous frame's position of the first of two fingers, used for the pan direction.
        /// </summary>
        private Vector3 twoTochOneBeginPoint_ = new Vector3(0, 0, 0);

        /// <summary>
        /// Previous frame's position of the second finger, used for the pan direction.
        /// </summary>
        private Vector3 twoTochTwoBeginPoint_ = new Vector3(0, 0, 0);

        /// <summary>
        /// Finger distance from the previous frame, scaled by bias_. A value of 0 means there is no
        /// baseline yet, so the next move frame only records it.
        /// </summary>
        private float twoTochPointDistanceSquar_ = 0f;

        /// <summary>
        /// ピンチの閾値
        /// </summary>
        private readonly float PinchThreshold_ = 0.05f;

        /// <summary>
        /// Mirrors the value passed to SetScreenPortrait; in portrait, the x and y screen deltas
        /// are swapped.
        /// </summary>
        private bool isPortrait_;

        /// <summary>
        /// True while a two-finger gesture may still pan. The first zoom step clears it and lifting
        /// a finger restores it, so one gesture never mixes zoom and pan.
        /// </summary>
        private bool isPinchMode_ = true;

        /// <summary>
        /// Update ignores touches while this is false; Initialize sets it.
        /// </summary>
        public bool isEnableTouch_ { get; set; }

        /// <summary>
        /// Camera Transform; the same object is passed to CameraMove as its target.
        /// </summary>
        private Transform cameraTransform_ = null;

        private Transform characterParentTransform_ = null;

        /// <summary>
        /// カメラが注視するTransform
        /// </summary>
        private Transform lookAtTargetTransform_ = null;

        /// <summary>
        /// 顔を注視する際の上下方向の深さ
        /// </summary>
        private readonly float LookAtUpBias_ = 0.5f;

        /// <summary>
        /// カメラとターゲットの最短距離
        /// </summary>
        float minTargetDistance_;

        /// <summary>
        /// カメラとターゲットの最長距離
        /// </summary>
        float maxTargetDistance_;

        /// <summary>
        /// Horizontal pan limit: |lookAt_.x| is kept within moveOrigine_.x plus this value.
        /// </summary>
        private float lookAtSideLimit_ = 0.8f;

        /// <summary>
        /// Chosen per body height type in SetLimitValue.
        /// </summary>
        float lookAtUpBias_;

        /// <summary>
        /// Forwards to the mover, which reads it on every placement.
        /// </summary>
        public void IsSetIkWeight_(bool value)
        {
            cameraMover_.isSetIkWeight_ = value;
        }

        /// <summary>
        /// 画面縦横向きを設定
        /// </summary>
        public void SetScreenPortrait(bool isPortrait)
        {
            // Both copies need the same value: the mover uses it for camera roll, and this class
            // uses it to swap swipe axes.
            cameraMover_.isPortrait_ = isPortrait;
            this.isPortrait_ = isPortrait;
        }

        /// <summary>
        /// カメラ可動範囲情報の設定
        /// </summary>
        /// <param name="value"></param> カメラ可動範囲情報
        /// <param name="heightType"></param> 身長タイプ
        public void SetLimitValue(LimitAngleInfomation.LimitAngleInfoStruct value, BodyHeightType heightType)
        {
            this.maxTargetDistance_ = value.maxTargetDistance_;
            this.minTargetDistance_ = value.minTragetDistance_;

            // An unknown height type only logs an error and leaves lookAtUpBias_ unchanged; the
            // other limits are still applied.
            switch (heightType)
            {
                case BodyHeightType.First:
                    this.lookAtUpBias_ = value.lookAtUpLimitDiffType1_;
                    break;
                case BodyHeightType.Second:
                    this.lookAtUpBias_ = value.lookAtUpLimitDiffType2_;
                    break;
                case BodyHeightType.Third:
                    this.lookAtUpBias_ = value.lookAtUpLimitDiffType3_;
                    break;
                case BodyHeightType.Fourth:
                    this.lookAtUpBias_ = value.lookAtUpLimitDiffType4_;
                    break;
                case BodyHeightType.Fifth:
                    this.lookAtUpBias_ = value.lookAtUpLimitDiffType5_;
                    break;
                default:
                    Log.Error("unknown heightType: " + heightType);
                    break;
            }

            // Hands the angle bands to the mover.
            cameraMover_.SetLimitValue(value);
        }

        public float GetCurrentIKWeight()
        {
            return cameraMover_.GetCurrentIKWeight();
        }

        /// <summary>
        /// Uses lookAtTarget's world position as both the orbit center and the look-at point. It
        /// then lets the mover derive the angles and radius from the camera's current local
        /// position and turn on IK weighting. Touch state and stored points are reset, so no stale
        /// delta is applied on the first frame.
        /// </summary>
        public void Initialize(Transform target, Transform lookAtTarget, Transform characterParentTransform, LookAtIK lookAtIk)
        {
            lookAtTargetTransform_ = lookAtTarget;

            cameraMover_.moveOrigine_ = lookAtTarget.position;
            cameraMover_.lookAt_ = lookAtTarget.position;
            characterParentTransform_ = characterParentTransform;
            cameraMover_.Initialize(lookAtIk, target);
            cameraTransform_ = target;
            isEnableTouch_ = true;
            currentTouchState_ = TouchState.None;
            moveBeginPoint_ = Vector3.zero;
            twoTochOneBeginPoint_ = Vector3.zero;
            twoTochTwoBeginPoint_ = Vector3.zero;
        }

        /// <summary>
        /// Moves the camera back inside [minTargetDistance_, maxTargetDistance_] along its forward
        /// axis, then re-initializes the mover without a target so the angles and radius match.
        /// Example: min 1.0 and a distance of 0.8 give c = -0.2, so the camera moves 0.2 against
        /// its forward direction. It returns early until Initialize has supplied the look-at
        /// Transform.
        /// </summary>
        public void InitPinchParam()
        {
            if (lookAtTargetTransform_ == null)
            {
                return;
            }

            Vector3 cameraPositionDirection = cameraTransform_.forward;
            Vector3 cameraPosition = cameraTransform_.localPosition;

            // カメラと注視物の最短距離、最長距離があるか判定し、あった場合は補正値を求める。
            // 補正値は現在のカメラ位置から注視物へ進む方向の大きさを計算して求める。
            // 当初カメラの座標を基準にしていたが、前後移動のみ可能にしているので、カメラの向きに沿う判定はなしにした。
            float targetDistance = (cameraPosition - lookAtTargetTransform_.position).magnitude;
            if (targetDistance <= minTargetDistance_)
            {
                float c = targetDistance - minTargetDistance_;
                cameraPositionDirection *= c;
            }
            else if (targetDistance >= maxTargetDistance_)
            {
                float c = targetDistance - maxTargetDistance_;
                cameraPositionDirection *= c;
            }
            else
            {
                cameraPositionDirection = Vector3.zero;
            }

            cameraPosition += cameraPositionDirection;
            cameraTransform_.localPosition = cameraPosition;

            cameraMover_.Initialize();
        }

        /// <summary>
        /// Zero touches do nothing; with three or more touches, only the first two are read.
        /// </summary>
        void Update()
        {
            if (isEnableTouch_ == false)
            {
                return;
            }

            int touchCount = 0;
            touchCount = Input.touchCount;
            if (touchCount <= 0)
            {
                return;
            }

            if (touchCount == 1)
            {
                executeOneTochSwipCommand();
            }
            else if (touchCount > 1)
            {
                execteTwoTochCommand();
            }
        }

        /// <summary>
        /// Handles two fingers. A Began on either finger resets the distance baseline, a frame
        /// where both fingers move either zooms or pans, and an end or cancel of either finger
        /// restores pan mode and records the final positions.
        /// </summary>
        private void execteTwoTochCommand()
        {
            Touch one = Input.GetTouch(0);
            Touch two = Input.GetTouch(1);

            if (one.phase == TouchPhase.Began)
            {
                // タッチ開始時の処理
                if (touchBeginAction_ != null)
                {
                    touchBeginAction_(one.position);
                }

                twoTochOneBeginPoint_ = new Vector3(one.position.x, one.position.y, 0);
                moveBeginPoint_ = twoTochOneBeginPoint_;

                // Clearing the baseline makes the next move frame only record the distance, so the
                // camera does not jump by the whole finger spread.
                twoTochPointDistanceSquar_ = 0;
            }

            if (two.phase == TouchPhase.Began)
            {
                // タッチ開始時の処理
                if (touchBeginAction_ != null)
                {
                    touchBeginAction_(one.position);
                }

                twoTochTwoBeginPoint_ = new Vector3(two.position.x, two.position.y, 0);
                twoTochPointDistanceSquar_ = 0;
            }

            if (one.phase == TouchPhase.Moved && two.phase == TouchPhase.Moved)
            {
                // 画面を２本指でタッチ中は移動中扱いと仕様通知されたため
                currentTouchState_ = TouchState.TowMove;

                // 2本目の指は入力が重複している場合取れずに終了する指をとってくる危険性があるので、直接とりにいく。
                Vector3 currentTouchPositionOne = new Vector3(one.position.x, one.position.y, 0);
                Vector3 currentTouchPositionTwo = new Vector3(two.position.x, two.position.y, 0);
                Vector3 currentTwoDiff = currentTouchPositionOne * bias_ - currentTouchPositionTwo * bias_; // unityは２次元を３次元で表現しているのでx,z
                // Distance in bias_-scaled units: fingers 1000 pixels apart give 3.0.
                float currentDistanceSquar = currentTwoDiff.magnitude;

                // ２本目の指が動いていない時、前回値の更新のみを行う
                if (Mathf.Approximately(0f, twoTochPointDistanceSquar_) == true)
                {
                    twoTochPointDistanceSquar_ = currentDistanceSquar; // ここで初期化とか入れないと、すでにmagnitudeで二乗和を平方根してしまって正値しかとらないため不正常
                }
                else
                {
                    // ２本指の距離の変化量
                    float diff = (currentDistanceSquar - twoTochPointDistanceSquar_);

                    // A change beyond 0.05, about 17 pixels at the default bias_, zooms. A
                    // positive diff, meaning the fingers are spreading, moves the camera forward
                    // by diff world units.
                    if (Mathf.Abs(diff) > PinchThreshold_)
                    {
                        isPinchMode_ = false;

                        // 距離比較してカメラ位置の更新処理
                        Vector3 cameraPositionDirection = cameraTransform_.forward;
                        Vector3 cameraPosition = cameraTransform_.localPosition;
                        Vector3 directionDiff = cameraPositionDirection * diff;
                        Vector3 cameraNextPosition = cameraPosition + directionDiff;

                        // The distance check uses the prospective position, and c shrinks the step
                        // when that position falls outside the limits. Example: min 1.0, diff 0.1
                        // and a next distance of 0.9 give c = -0.1, so the step becomes forward ×
                        // 0 and the camera stays.
                        float targetDistance = (cameraNextPosition - lookAtTargetTransform_.position).magnitude;
                        if (targetDistance <= minTargetDistance_)
                        {
                            float c = targetDistance - minTargetDistance_;
                            cameraPositionDirection *= (diff + c);
                        }
                        else if (targetDistance >= maxTargetDistance_)
                        {
                            float c = targetDistance - maxTargetDistance_;
                            cameraPositionDirection *= (diff + c);
                        }
                        else
                        {
                            cameraPositionDirection = directionDiff;
                        }

                        cameraPosition += cameraPositionDirection;
                        cameraTransform_.localPosition = cameraPosition;

                        // Re-derives the radius and elevation from the moved camera and reapplies
                        // the limits.
                        cameraMover_.Initialize();
                    }
                    else
                    {
                        // Panning happens only if no zoom has occurred since the fingers came
                        // down.
                        if (isPinchMode_ == true)
                        {
                            // カメラの角度を変更する
                            Vector3 oneDiff = currentTouchPositionOne - twoTochOneBeginPoint_;
                            Vector3 twoDiff = currentTouchPositionTwo - twoTochTwoBeginPoint_;
                            // Both fingers' deltas are summed and normalized, so each pan frame
                            // moves the look-at point by a fixed bias_ × 4 = 0.012, whatever the
                            // speed. Unity's Normalize leaves a near-zero vector at zero, so
                            // fingers that cancel out move nothing.
                            Vector3 diff2 = oneDiff + twoDiff;
                            diff2.Normalize();
                            diff2 *= bias_ * 4f;

                            if (isPortrait_ == true)
                            {
                                Vector3 swapped = new Vector3(diff2.x, diff2.y, diff2.z);
                                diff2.x = swapped.y;
                                diff2.y = swapped.x;
                            }

                            // ｙ方向の補正を行う
                            if (diff2.y + cameraMover_.lookAt_.y > cameraMover_.moveOrigine_.y + LookAtUpBias_)
                            {
                                diff2.y = cameraMover_.moveOrigine_.y + LookAtUpBias_ - cameraMover_.lookAt_.y;
                            }

                            if (diff2.y + cameraMover_.lookAt_.y < -(cameraMover_.moveOrigine_.y + LookAtUpBias_))
                            {
                                diff2.y = -(cameraMover_.moveOrigine_.y + LookAtUpBias_) - cameraMover_.lookAt_.y;
                            }

                            // ｘ方向の補正を行う
                            float lookAtFieldAbs = Mathf.Abs(diff2.x + cameraMover_.lookAt_.x);
                            // Sign of the resulting x, so the clamp pulls toward whichever side
                            // the point is on.
                            float lookAtFieldDiff = diff2.x + cameraMover_.lookAt_.x > 0 ? 1 : -1;

                            // Trims the step so |lookAt_.x| stays within moveOrigine_.x +
                            // lookAtSideLimit_.
                            if (lookAtFieldAbs > cameraMover_.moveOrigine_.x + lookAtSideLimit_)
                            {
                                diff2.x = (cameraMover_.moveOrigine_.x + lookAtSideLimit_) * lookAtFieldDiff - cameraMover_.lookAt_.x;
                            }

                            cameraMover_.lookAt_ += diff2;
                            // The camera turns toward the new look-at point without changing
                            // position.
                            cameraMover_.CalculateDirection();
                        }
                    }
                }

                // Baselines for the next frame are stored after both zoom and pan, so deltas stay
                // per frame.
                moveBeginPoint_ = currentTouchPositionOne;
                twoTochOneBeginPoint_ = currentTouchPositionOne;
                twoTochTwoBeginPoint_ = currentTouchPositionTwo;
                twoTochPointDistanceSquar_ = currentDistanceSquar;
            }

            // Either finger lifting ends the gesture for both.
            if (one.phase == TouchPhase.Ended || one.phase == TouchPhase.Canceled ||
                two.phase == TouchPhase.Ended || two.phase == TouchPhase.Canceled)
            {
                // ２本指が離れた時点で何もしない状態になる。
                currentTouchState_ = TouchState.TowEnd;
                isPinchMode_ = true;

                // タッチ終了時の処理
                if (toucEndAction_ != null)
                {
                    toucEndAction_(one.position);
                }

                // Records the positions, so a later move frame measures from here.
                Vector3 currentTouchPositionOne = new Vector3(one.position.x, one.position.y, 0);
                Vector3 currentTouchPositionTwo = new Vector3(two.position.x, two.position.y, 0);
                float currentDistanceSquar = (currentTouchPositionOne * bias_ - currentTouchPositionTwo * bias_).magnitude;
                moveBeginPoint_ = currentTouchPositionOne;
                twoTochOneBeginPoint_ = currentTouchPositionOne;
                twoTochTwoBeginPoint_ = currentTouchPositionTwo;
                twoTochPointDistanceSquar_ = currentDistanceSquar;
            }
        }

        /// <summary>
        /// スワイプ入力判定を使わないシングルタッチ操作
        /// </summary>
        private void executeOneTochSwipCommand()
        {
            // Orbits the camera with one finger by passing the per-frame pixel delta, scaled by
            // bias_, to MoveTarget.
            Touch one = Input.GetTouch(0);
            // Begin is detected on Began, so the baseline is set once when the finger lands.
            if (one.phase == TouchPhase.Began)
            {
                // タッチ開始時の処理
                if (touchBeginAction_ != null)
                {
                    touchBeginAction_(one.position);
                }

                moveBeginPoint_ = new Vector3(one.position.x, one.position.y, 0);
                twoTochOneBeginPoint_ = moveBeginPoint_;
                currentTouchState_ = TouchState.OneBeginTouch;
            }
            else if (one.phase == TouchPhase.Moved)
            {
                // A Moved frame without a prior one-finger Began, such as the finger left over
                // after a two-finger gesture, is treated as a new start. It only sets the baseline
                // and returns, so the camera does not jump.
                if (currentTouchState_ != TouchState.OneBeginTouch && currentTouchState_ != TouchState.OneMove)
                {
                    // クリックを押し続けて、非操作域からクリックを途中からスライドした場合も判定がされるのでその対応
                    if (touchBeginAction_ != null)
                    {
                        touchBeginAction_(one.position);
                    }

                    moveBeginPoint_ = new Vector3(one.position.x, one.position.y, 0);
                    twoTochOneBeginPoint_ = moveBeginPoint_;
                    currentTouchState_ = TouchState.OneBeginTouch;
                    return;
                }

                // 移動中であることのフラグ更新
                currentTouchState_ = TouchState.OneMove;

                Vector3 currentTouchPosition = new Vector3(one.position.x, one.position.y, 0);
                float xValue = currentTouchPosition.x - moveBeginPoint_.x;
                // Unityは3次元、カメラ座標の移動には2次元しか使用しないため入力に合わせてスライドする
                float yValue = currentTouchPosition.y - moveBeginPoint_.y;

                // Example: a 50-pixel drag to the right in landscape calls MoveTarget(0.15, 0). In
                // portrait the axes are swapped, so the same drag changes the elevation.
                if (isPortrait_ == false)
                {
                    cameraMover_.MoveTarget(xValue * bias_, yValue * bias_);
                }
                else
                {
                    cameraMover_.MoveTarget(yValue * bias_, xValue * bias_);
                }

                // The baseline advances every frame, so deltas never accumulate.
                moveBeginPoint_ = currentTouchPosition;
                twoTochOneBeginPoint_ = moveBeginPoint_;
            }
            else if (one.phase == TouchPhase.Canceled || one.phase == TouchPhase.Ended)
            {
                // Resetting to None sends a later Moved without Began through the restart path
                // above.
                currentTouchState_ = TouchState.None;

                // タッチ終了時の処理
                if (toucEndAction_ != null)
                {
                    toucEndAction_(one.position);
                }
            }
        }
    }
}
