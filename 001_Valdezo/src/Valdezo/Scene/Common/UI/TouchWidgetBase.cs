/*
 * Turns presses on one collider-backed widget into taps and long presses on the cell under the
 * pointer, drawn from a cell list the subclass provides. On press, OnPress finds the topmost
 * active cell containing the pointer and stores the touch position in that cell's local space. On
 * release it fires the normal tap if no drag or long press came in between. Update counts the held
 * time and fires the long tap once after one second. Any drag cancels both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Common;
using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo.Scene.Common.UI
{
    [RequireComponent(typeof(UIWidget))]
    [RequireComponent(typeof(BoxCollider))]
    public abstract class TouchWidgetBase<T> : MonoBehaviour where T : TouchWidget
    {
        /// <summary>
        /// Cells tested on each press; the subclass supplies them.
        /// </summary>
        protected abstract List<T> CellList_ { get; }

        private UnityEngine.Camera mCamera_;
        private UIWidget mWidget_;

        /// <summary>
        /// Cell found on the latest press, cleared on release; null when the press hit no cell.
        /// </summary>
        protected T beganTouchedCell_;
        private float touchSecond_;
        /// <summary>
        /// True from press until release, a drag or a long tap; the normal tap fires only if it is
        /// still true at release.
        /// </summary>
        private bool isEnabledRecognizeTap_;
        private readonly float LongPressJudgeSecond = 1f;//長押し判定時間

        public GameObject CachedGameObject_
        {
            get
            {
                return CachedWidget_.cachedGameObject;
            }
        }

        public Transform CachedTransform_
        {
            get
            {
                return CachedWidget_.cachedTransform;
            }
        }

        public Camera CachedCamera_
        {
            get
            {
                // Looks the camera up again when the cached one is missing or destroyed.
                if (!mCamera_)
                {
                    mCamera_ = NGUITools.FindCameraForLayer(CachedGameObject_.layer);
                }

                return mCamera_;
            }
        }

        public UIWidget CachedWidget_
        {
            get
            {
                if (!mWidget_)
                {
                    mWidget_ = GetComponent<UIWidget>();
                }

                return mWidget_;
            }
        }

        protected Action<T> NormalTapAction_
        {
            get; set;
        }

        protected Action<T> LongTapAction_
        {
            get; set;
        }

        protected virtual void Awake()
        {
            // Filled straight away; the cached getters fill them again later if needed.
            mCamera_ = NGUITools.FindCameraForLayer(CachedGameObject_.layer);
            mWidget_ = GetComponent<UIWidget>();
        }

        protected virtual void Start()
        {
            beganTouchedCell_ = null;
        }

        protected virtual void OnPress(bool isTouched)
        {
            if (isTouched)
            {
                //encountTrigger
                beganTouchedCell_ = FindTouchedCell(CachedCamera_.ScreenToWorldPoint(Input.mousePosition));

                //userTouchPos
                if (beganTouchedCell_ != null)
                {
                    // Stored on the cell in the cell's own local space, converted from the
                    // pointer's screen position.
                    beganTouchedCell_.TouchPosOnCell_ = ConvertPosOnAnyPanel(beganTouchedCell_.CachedTransform_, Input.mousePosition);
                }
            }
            else
            {
                // Fires the normal tap only on release of a press that hit a cell and was neither
                // dragged nor turned into a long tap. Example: held for 0.5 s and released gives a
                // tap; held for 1.2 s gives only the long tap.
                if (beganTouchedCell_ && isEnabledRecognizeTap_)
                {
                    if (NormalTapAction_ != null)
                    {
                        NormalTapAction_(beganTouchedCell_);
                    }
                }
                beganTouchedCell_ = null;
            }

            // Turns recognition on at press and off at release; the held time restarts in both
            // cases.
            isEnabledRecognizeTap_ = isTouched;
            touchSecond_ = 0;
        }

        protected virtual void OnDrag(Vector2 delta)
        {
            // Any drag cancels both the tap and the long press for this touch.
            isEnabledRecognizeTap_ = false;
        }

        protected virtual void Update()
        {
            if (beganTouchedCell_ && isEnabledRecognizeTap_)
            {
                touchSecond_ += Time.deltaTime;
                // Fires only once: recognition is switched off right after, so the release then
                // gives no normal tap.
                if (touchSecond_ >= LongPressJudgeSecond)
                {
                    if (LongTapAction_ != null)
                    {
                        LongTapAction_(beganTouchedCell_);
                    }
                    isEnabledRecognizeTap_ = false;
                }
            }
        }

        //----------セル全体をドラッグパンで動かす用のメソッド(基本動かさない方向で使う)

        protected Vector3 ConvertPosOnDragPanel(Vector3 pos)
        {
            return ConvertPosOnAnyPanel(CachedWidget_.cachedTransform, pos);
        }

        protected Vector3 ConvertPosOnAnyPanel(Transform panelTrans, Vector3 pos)
        {
            // Converts the screen point to world space through the widget's camera, then into the
            // given transform's local space.
            return panelTrans.InverseTransformPoint(CachedCamera_.ScreenToWorldPoint(pos));
        }

        //----------個別セルTouch関連(共通のメソッドたち)

        /// <summary>
        /// 該当のワールド座標にあるセルを探す
        /// </summary>
        private T FindTouchedCell(Vector3 worldPosition)
        {
            Vector3 targetPosition = worldPosition;

            T topCell = null;
            foreach (var cell in CellList_)
            {
                // Only the cell's own active flag is checked, not its parents'.
                if (!cell.CachedGameObject_.activeSelf)
                {//無効は無視
                    continue;
                }

                // Corners go to world space and drop z, so the hit test is 2D in world x and y.
                var localCorners = cell.LocalCorners_;
                Vector2[] worldCorners = new Vector2[localCorners.Length];
                for (var i = 0; i < localCorners.Length; i++)
                {
                    var world = cell.CachedTransform_.TransformPoint(localCorners[i]);
                    worldCorners[i] = new Vector2(world.x, world.y);
                }

                var convertedPoint = new Vector2(targetPosition.x, targetPosition.y);

                if (VectorMisc.CointainPoint2D(worldCorners, convertedPoint))
                {
                    // Among overlapping cells the highest widget depth wins; on equal depth the
                    // earlier cell in the list is kept.
                    if (topCell == null || topCell.CachedUIWidget_.depth < cell.CachedUIWidget_.depth)
                    {
                        topCell = cell;
                    }
                }
            }

            // Null when no active cell contains the point.
            return topCell;
        }
    }
}
