/*
 * Shows an on/off state through an on and an off GameObject, a swap of sprite names, or both, and
 * turns a tap or a long enough drag into a call to a callback. Tap and drag only invoke the
 * callback given to SetUp; the state changes only through Change or SetUp. Input is ignored until
 * SetUp has run. A static current field marks the switch whose callback is running and blocks
 * every other callback until it returns.
 */
using System;
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Common;

namespace Valdezo.Scene.Common.UI
{
    [RequireComponent(typeof(UIWidget))]
    [RequireComponent(typeof(Collider))]
    public class ToggleSwitch : MonoBehaviour
    {
        public enum SwitchDirect
        {
            LEFT = 1,
            RIGHT = 2,
            BOTTOM = 3,
            TOP = 4,
        }

        /// <summary>
        /// Shown while on, while the off object is shown while off; either one may be left empty.
        /// </summary>
        [SerializeField]
        [Header("GameObjectで切り替えたい場合")]
        private GameObject onObject_;
        [SerializeField]
        private GameObject offObject_;

        [SerializeField]
        [Header("Spriteで切り替えたい場合")]
        private UISprite switchSprite_;
        /// <summary>
        /// Sprite names for on and off; an empty name leaves the sprite as it is.
        /// </summary>
        [SerializeField]
        private string onSpriteName_;
        [SerializeField]
        private string offSpriteName_;

        /// <summary>
        /// Direction a drag must go to ask for on; the opposite direction on the same axis asks for
        /// off.
        /// </summary>
        [SerializeField]
        [Header("スイッチONの向き")]
        private SwitchDirect onDirection_ = SwitchDirect.RIGHT;

        /// <summary>
        /// Total drag needed along one axis, in the same units as the NGUI drag delta.
        /// </summary>
        [SerializeField]
        [Header("ドラッグ判定範囲数値")]
        private float judgeDragAmount_ = 5;

        /// <summary>
        /// Set only while a callback runs, shared by all switches; a callback can read it to learn
        /// which switch fired.
        /// </summary>
        public static ToggleSwitch current;

        /// <summary>
        /// Group id set by SetUp and used for lookups in ToggleSwitchUtility.
        /// </summary>
        [SerializeField, ReadOnly]
        private int groupId_;
        public int GroupId_
        {
            get { return groupId_; }
        }

        /// <summary>
        /// Current state, changed only by Change (SetUp also goes through Change).
        /// </summary>
        [SerializeField, ReadOnly]
        private bool isSwitchState_;
        public bool IsSwitchState_
        {
            get { return isSwitchState_; }
        }

        /// <summary>
        /// False until SetUp runs, so clicks and drags before then do nothing.
        /// </summary>
        private bool isSetUpComplete_;

        private Action<ToggleSwitch> OnChangeAction_;

        /// <summary>
        /// Marks a drag that began after SetUp; OnDrag and OnDragEnd ignore any drag without it.
        /// </summary>
        private bool isDragStart_;
        /// <summary>
        /// Running total of the drag since OnDragStart.
        /// </summary>
        private Vector2 moveDragValue_;

        public string OnSpriteName_
        {
            get { return onSpriteName_; }
            set { onSpriteName_ = value; }
        }

        public string OffSpriteName_
        {
            get { return offSpriteName_; }
            set { offSpriteName_ = value; }
        }

        public SwitchDirect OnDirection_
        {
            get { return onDirection_; }
            set { onDirection_ = value; }
        }

        public float JudgeDragAmount_
        {
            get { return judgeDragAmount_; }
            set { judgeDragAmount_ = value; }
        }

        void OnValidate()
        {
            // Checks the wiring only in the editor, outside play mode, while this component is
            // active.
            if (!Application.isPlaying && NGUITools.GetActive(this))
            {
                Valid();
            }
        }

        private bool Valid()
        {
            if (switchSprite_ == null && onObject_ == null && offObject_ == null)
            {
                Valdezo.Debug.Log.WithStack("Please attach either  Sprite or GameObject!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 初期化(外部から呼んで設定する場合はこっち)
        /// </summary>
        public void SetUp(bool isSwitch, Action<ToggleSwitch> onChangeAction)
        {
            // Uses a fixed group id, so every switch set up this way shares it and a lookup by
            // that id finds only the first of them.
            SetUp(-9999, isSwitch, onChangeAction);
        }

        /// <summary>
        /// 初期化(GroupIDを設定したい場合はこっち)
        /// </summary>
        public void SetUp(int groupId, bool isSwitch, Action<ToggleSwitch> onChangeAction)
        {
            groupId_ = groupId;
            // Applies the state before the callback and the setup flag are stored; Change never
            // calls the callback either way.
            Change(isSwitch);
            OnChangeAction_ = onChangeAction;

            isSetUpComplete_ = true;
        }

        public void Change(bool isSwitch)
        {
            // Sets the state and its visuals without calling the callback, so a callback may call
            // this without looping.
            isSwitchState_ = isSwitch;

            ChangeSpriteOrObject();
        }

        private void ChangeSpriteOrObject()
        {
            // Each display part is applied only if it is assigned, so objects, sprite or both may
            // be used.
            SetActiveObject(onObject_, isSwitchState_);
            SetActiveObject(offObject_, !isSwitchState_);

            SetActiveSprite(switchSprite_, onSpriteName_, offSpriteName_, isSwitchState_);
        }

        private bool SetActiveObject(GameObject obj, bool isActive)
        {
            if (obj == null)
            {
                return false;
            }

            obj.SetActive(isActive);
            return true;
        }

        private bool SetActiveSprite(UISprite sprite, string onSpriteName, string offSpriteName, bool isActive)
        {
            if (sprite == null)
            {
                return false;
            }

            var setSpriteName = isActive ? onSpriteName : offSpriteName;
            if (string.IsNullOrEmpty(setSpriteName))
            {
                return false;
            }

            sprite.spriteName = setSpriteName;
            return true;
        }

        private void DraggedSwitch(SwitchDirect direction)
        {
            DebugLogToggle("==========ドラッグした向き:" + direction + "==========");

            // A drag asks for a change only toward the other state. Example: with on set to the
            // right, a right drag while off or a left drag while on calls the callback, and a
            // right drag while already on does nothing.
            if (direction == SwitchDirect.RIGHT)
            {
                if (onDirection_ == SwitchDirect.RIGHT && !isSwitchState_)
                {
                    ExecuteSelectAction();
                    DebugLogToggle("スイッチON向きが「右」＆ステートが「OFF」のとき");
                }
                else if (onDirection_ == SwitchDirect.LEFT && isSwitchState_)
                {
                    ExecuteSelectAction();
                    DebugLogToggle("スイッチON向きが「左」＆ステートが「ON」のとき");
                }
            }
            else if (direction == SwitchDirect.LEFT)
            {
                if (onDirection_ == SwitchDirect.RIGHT && isSwitchState_)
                {
                    ExecuteSelectAction();
                    DebugLogToggle("スイッチON向きが「右」＆ステートが「ON」のとき");
                }
                else if (onDirection_ == SwitchDirect.LEFT && !isSwitchState_)
                {
                    ExecuteSelectAction();
                    DebugLogToggle("スイッチON向きが「左」＆ステートが「OFF」のとき");
                }
            }
            else if (direction == SwitchDirect.TOP)
            {
                if (onDirection_ == SwitchDirect.TOP && !isSwitchState_)
                {
                    ExecuteSelectAction();
                    DebugLogToggle("スイッチON向きが「上」＆ステートが「OFF」のとき");
                }
                else if (onDirection_ == SwitchDirect.BOTTOM && isSwitchState_)
                {
                    ExecuteSelectAction();
                    DebugLogToggle("スイッチON向きが「下」＆ステートが「ON」のとき");
                }
            }
            else if (direction == SwitchDirect.BOTTOM)
            {
                if (onDirection_ == SwitchDirect.TOP && isSwitchState_)
                {
                    ExecuteSelectAction();
                    DebugLogToggle("スイッチON向きが「上」＆ステートが「ON」のとき");
                }
                else if (onDirection_ == SwitchDirect.BOTTOM && !isSwitchState_)
                {
                    ExecuteSelectAction();
                    DebugLogToggle("スイッチON向きが「下」＆ステートが「OFF」のとき");
                }
            }

            DebugLogToggle("=================================");
        }

        private void ExecuteSelectAction()
        {
            // Blocks re-entry: while any switch's callback runs, further calls from any switch are
            // dropped.
            if (current != null)
            {
                return;
            }

            if (OnChangeAction_ == null)
            {
                return;
            }

            // current stays set only for the length of the callback.
            current = this;
            OnChangeAction_?.Invoke(this);
            current = null;
        }

        private void DebugLogToggle(string str)
        {
        }

        //----------------Unityメソッド

        void OnClick()
        {
            if (!isSetUpComplete_)
            {
                return;
            }

            // A tap asks for a change whatever the on direction is.
            ExecuteSelectAction();
        }

        void OnDragStart()
        {
            if (!isSetUpComplete_)
            {
                return;
            }

            // Resets the running total for the new drag.
            moveDragValue_ = Vector2.zero;
            isDragStart_ = true;
        }

        void OnDrag(Vector2 delta)
        {
            if (!isSetUpComplete_ || !isDragStart_)
            {
                return;
            }

            moveDragValue_ += delta;
        }

        void OnDragEnd()
        {
            if (!isSetUpComplete_ || !isDragStart_)
            {
                return;
            }

            // x is tested before y, so a diagonal drag past the limit on x counts as horizontal.
            // Example with a limit of 5: (6, -20) is RIGHT, (3, 8) is TOP, and (3, 4) does
            // nothing.
            if (moveDragValue_.x >= judgeDragAmount_)
            {
                DraggedSwitch(SwitchDirect.RIGHT);
            }
            else if (moveDragValue_.x <= -judgeDragAmount_)
            {
                DraggedSwitch(SwitchDirect.LEFT);
            }
            else if (moveDragValue_.y >= judgeDragAmount_)
            {
                DraggedSwitch(SwitchDirect.TOP);
            }
            else if (moveDragValue_.y <= -judgeDragAmount_)
            {
                DraggedSwitch(SwitchDirect.BOTTOM);
            }

            // Cleared so that a later OnDrag without a new OnDragStart is ignored.
            isDragStart_ = false;
        }
    }
}
