/*
 * Slides a target so that one of the containers already placed under this object reaches the base
 * position, with no data and no reuse of containers. Start gathers the active child containers,
 * moves to the current point and records the container at the largest point. OnSetPoint jumps
 * straight there; OnSlide tweens over 0.8 s and, with isRoop set, wraps points that run off either
 * end back onto existing containers.
 */
using Valdezo.Common;
using UnityEngine;

namespace Valdezo.Scene.Common.UI.SlidePanel
{
    /// <summary>
    /// パッケージにすでに表示されてるコンテナーで動画の相対的スライドパネルクラス
    /// </summary>
    public class SlidePanelFixLayout : SlidePanelBase<SlidePanelContainer>
    {
        [SerializeField]
        protected bool isRoop;

        /// <summary>
        /// Largest point among the containers, set in Start and used as the wrap limit when isRoop
        /// is set.
        /// </summary>
        protected Valdezo.Common.Point maxPoint = new Valdezo.Common.Point(0, 0);
        protected Vector3 maxPosition = Vector3.zero;//コンテナー上で一番大きい座標

        public SlidePanelFixLayout()
        {
        }

        /// <summary>
        /// 初期化
        /// </summary>
        protected override void Start()
        {
            base.Start();

            // The parameterless GetComponentsInChildren skips inactive objects, so containers that
            // are hidden at Start are never added.
            var containers = GetComponentsInChildren<SlidePanelContainer>();
            int i;
            for (i = 0; i < containers.Length; i++) 
            {
                containerList.Add(containers[i]);
            }

            //指定座標位置に合わせたrenderをする
            if (this.IsMovablePoint(currentPoint)) 
            {
                SetPoint(currentPoint);
            }
            else 
            {
                // Without isRoop, a start point that no container holds stops Start here.
                throw new UnityException("current point is not exist.");
            }

            //無限Loop用
            maxPoint = GetPanelContainerMaxXY();
            // Records the local position of the container at the largest point.
            SlidePanelContainer maxContainer = GetPanelContainerByPoint(maxPoint);
            maxPosition = new Vector3(maxContainer.transform.localPosition.x,
                                        maxContainer.transform.localPosition.y,
                                        maxContainer.transform.localPosition.z);
        }

        protected override Valdezo.Common.Point OnSetPoint(Valdezo.Common.Point movePoint, Transform moveTargetTransForm)
        {
            //移動先のマスの表示
            SlidePanelContainer panelContainer = GetPanelContainerByPoint(movePoint);

            // Jumps with no tween: the target goes to the base position minus the container's
            // local position.
            Vector3 newPos = moveTargetBasePosition - panelContainer.transform.localPosition;
            moveTargetTransForm.localPosition = newPos;

            return movePoint;
        }

        protected override Valdezo.Common.Point OnSlide(SlideType type, Valdezo.Common.Point movePoint)
        {
            // 無限Loop
            if (isRoop)
            {
                Valdezo.Common.Point loopPoint = Valdezo.Common.Point.zero;
                if (movePoint.x < 0)
                {
                    // This wraps a negative point to the far end. With maxPoint.x 4, -1 wraps over
                    // the five cells to 4.
                    loopPoint.x = (movePoint.x % (maxPoint.x + 1) + maxPoint.x + 1) % (maxPoint.x + 1);
                }
                else if (maxPoint.x < movePoint.x)
                {
                    // This wraps past the end. With maxPoint.x 4, point 5 gives 5 % 5 = 0. The
                    // target is also shifted back by one base offset, so the tween starts near the
                    // wrapped cell.
                    loopPoint.x = movePoint.x % (maxPoint.x + 1);
                    moveTarget.transform.localPosition = new Vector3(moveTarget.transform.localPosition.x - moveTargetBasePosition.x,
                                                                        moveTarget.transform.localPosition.y,
                                                                        moveTarget.transform.localPosition.z);

                }
                else
                {
                    loopPoint.x = movePoint.x;
                }

                // y wraps the same way as x, but without shifting the target.
                if (movePoint.y < 0)
                {
                    // The remainder is taken over the cell count, so a one-cell axis wraps to 0.
                    loopPoint.y = (movePoint.y % (maxPoint.y + 1) + maxPoint.y + 1) % (maxPoint.y + 1);
                }
                else if (maxPoint.y < movePoint.y)
                {
                    loopPoint.y = movePoint.y % (maxPoint.y + 1);
                }
                else
                {
                    loopPoint.y = movePoint.y;
                }

                //移動先のマスの表示
                SlidePanelContainer panelContainer = GetPanelContainerByPoint(loopPoint);

                // Tweens to the wrapped cell, and the wrapped point is returned in place of the
                // raw one.
                Vector3 newPos = moveTargetBasePosition - panelContainer.transform.localPosition;
                // Unlike the data layout's tween, this one has no name and no completion callback.
                iTween.MoveTo(moveTarget, iTween.Hash("islocal", true, "position", newPos, "time", 0.8f));

                return loopPoint;
            }
            else
            {
                //移動先のマスの表示
                SlidePanelContainer panelContainer = GetPanelContainerByPoint(movePoint);
                Vector3 newPos = moveTargetBasePosition - panelContainer.transform.localPosition;
                iTween.MoveTo(moveTarget, iTween.Hash("islocal", true, "position", newPos, "time", 0.8f));

                return movePoint;
            }
        }

        /// <summary>
        /// 座標が動かしても良い場所が判断する
        /// 子クラスで、データがなかったらfalseみたいなカスタムできる
        /// </summary>
        /// <returns></returns>
        protected override bool IsMovablePoint(Valdezo.Common.Point targetPoint)
        {
            // With isRoop every point is movable because OnSlide wraps it; otherwise a container
            // must hold the point.
            if (isRoop)
            {
                return true;
            }
            else
            {
                return !(GetPanelContainerByPoint(targetPoint) == null);
            }
        }
    }
}
