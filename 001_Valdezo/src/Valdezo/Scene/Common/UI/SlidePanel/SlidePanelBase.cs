using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Common.UI.SlidePanel
{
    /// <summary>
    /// スライドパネルの基底クラス
    /// Keeps the current grid point and moves moveTarget so that the container at that point
    /// sits where moveTarget started. Subclasses place the containers and do the moving.
    /// </summary>
    public abstract class SlidePanelBase<PanelContainer> : MonoBehaviour where PanelContainer : SlidePanelContainer
    {
        /// <summary>
        /// The directions the panel may slide in.
        /// </summary>
        [SerializeField]
        protected MoveType moveType = MoveType.HORIZONTAL;

        /// <summary>
        /// The object that is moved when sliding (this object when not set).
        /// </summary>
        [SerializeField]
        protected GameObject moveTarget;

        /// <summary>
        /// The containers of the panel, wired in the scene or added by the subclass.
        /// </summary>
        [SerializeField]
        protected List<PanelContainer> containerList = new List<PanelContainer>();

        /// <summary>
        /// The local position of moveTarget before any slide.
        /// </summary>
        protected Vector3 moveTargetBasePosition = Vector3.zero;

        /// <summary>
        /// The grid point shown now.
        /// </summary>
        public Valdezo.Common.Point currentPoint = new Valdezo.Common.Point(0, 0);

        private bool isMoveTargetReady_;

        protected virtual void Start()
        {
            PrepareMoveTarget();
        }

        /// <summary>
        /// 指定座標を表示する（アニメーションなし）
        /// </summary>
        public void SetPoint(Valdezo.Common.Point point)
        {
            PrepareMoveTarget();
            currentPoint = OnSetPoint(point, moveTarget.transform);
        }

        /// <summary>
        /// 指定方向にスライドできればスライドする
        /// </summary>
        public bool IfPossibleSlide(SlideType type)
        {
            if (!IsSlideEnable(type))
            {
                return false;
            }
            Slide(type, GetNextPoint(type));
            return true;
        }

        /// <summary>
        /// 指定方向にスライドできるか
        /// </summary>
        public bool IsSlideEnable(SlideType type)
        {
            return IsAllowedDirection(type) && IsMovablePoint(GetNextPoint(type));
        }

        protected virtual void Slide(SlideType type, Valdezo.Common.Point movePoint)
        {
            PrepareMoveTarget();
            currentPoint = OnSlide(type, movePoint);
        }

        protected abstract Valdezo.Common.Point OnSetPoint(Valdezo.Common.Point movePoint, Transform moveTargetTransForm);

        protected abstract Valdezo.Common.Point OnSlide(SlideType type, Valdezo.Common.Point movePoint);

        protected abstract bool IsMovablePoint(Valdezo.Common.Point targetPoint);

        /// <summary>
        /// 座標にあるコンテナーを返す（無ければnull）
        /// </summary>
        protected PanelContainer GetPanelContainerByPoint(Valdezo.Common.Point point)
        {
            return containerList.Find(container => container.point == point);
        }

        /// <summary>
        /// コンテナーの最大座標を返す
        /// </summary>
        protected Valdezo.Common.Point GetPanelContainerMaxXY()
        {
            Valdezo.Common.Point max = Valdezo.Common.Point.zero;
            foreach (PanelContainer container in containerList)
            {
                max.x = Mathf.Max(max.x, container.point.x);
                max.y = Mathf.Max(max.y, container.point.y);
            }
            return max;
        }

        /// <summary>
        /// The point a slide of the given type goes to. The type names the way the containers
        /// move, so LEFT shows the next point on the right.
        /// </summary>
        private Valdezo.Common.Point GetNextPoint(SlideType type)
        {
            int x = currentPoint.x;
            int y = currentPoint.y;
            switch (type)
            {
                case SlideType.LEFT: x++; break;
                case SlideType.RIGHT: x--; break;
                case SlideType.UP: y++; break;
                case SlideType.DOWN: y--; break;
                case SlideType.UP_LEFT: x++; y++; break;
                case SlideType.UP_RIGHT: x--; y++; break;
                case SlideType.DOWN_LEFT: x++; y--; break;
                case SlideType.DOWN_RIGHT: x--; y--; break;
            }
            return new Valdezo.Common.Point(x, y);
        }

        private bool IsAllowedDirection(SlideType type)
        {
            switch (type)
            {
                case SlideType.STAY:
                    return false;
                case SlideType.LEFT:
                case SlideType.RIGHT:
                    return moveType != MoveType.VERTICAL;
                case SlideType.UP:
                case SlideType.DOWN:
                    return moveType != MoveType.HORIZONTAL;
                default:
                    return moveType == MoveType.DIRECTION_8;
            }
        }

        private void PrepareMoveTarget()
        {
            if (isMoveTargetReady_)
            {
                return;
            }
            if (moveTarget == null)
            {
                moveTarget = gameObject;
            }
            moveTargetBasePosition = moveTarget.transform.localPosition;
            isMoveTargetReady_ = true;
        }
    }
}
