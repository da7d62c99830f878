/*
 * Builds an NGUI dialog that grows downward as widgets are appended, and shows or hides it with a
 * scale tween. Awake records the starting size and sets the dialog widget's scale to zero.
 * Initialize wires the close button and reparents the dialog under the NGUI root. Each AddWidget
 * call anchors the new widget below the previous one, extends the height and gives the widget's
 * children a lower depth band, and EndAddWidget then adds the bottom margin. OpenDialog and
 * CloseDialog tween scale with DOTween and turn child buttons off during the animation.
 * ClearDialog destroys the added children and restores the starting size, so the building sequence
 * can run again.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.DialogOld
{
    public class Dialog : MonoBehaviour
    {
        private readonly string CommonCancelButtonName = "CommonCloseButton";
        private readonly string BackgroudName          = "Background";
        private readonly string TitleSpriteName        = "TitleSprite";
        /// <summary>
        /// Starts three below int.MaxValue so the frame parts, set to this value and this value
        /// plus one in SetDepth, stay in range; each AddWidget lowers it by the added widget's
        /// largest child depth.
        /// </summary>
        private int currentDepth_                      = int.MaxValue - 3;

        
        [SerializeField]
        private UISprite commonCancelButtonSprite_;
        [SerializeField]
        private UISprite titleSprite_;
        [SerializeField]
        private UISprite backgroundSprite_;
        [SerializeField]
        private UIWidget dialogWidget_;

        private float currentWidth_;
        private float currentHeight_;
        /// <summary>
        /// The widget that the next added widget is anchored below; it starts as the title sprite
        /// and is reset to it in ClearDialog.
        /// </summary>
        private UIWidget currentWidget_;
        private bool isCompletedInitialize_;
        private float initialDialogWidth_;
        private float initialDialogHeight_;

        public int MarginLeft_
        {
            get;
            set;
        }

        /// <summary>
        /// Set to 20 in Awake and added once to the height by EndAddWidget.
        /// </summary>
        public int MarginButtom_
        {
            get;
            set;
        }

        public void Awake()
        {
            this.currentWidth_  = this.dialogWidget_.localSize.x;
            this.currentHeight_ = this.dialogWidget_.localSize.y;
            this.currentWidget_ = this.titleSprite_;
            this.initialDialogWidth_  = this.currentWidth_;
            this.initialDialogHeight_ = this.currentHeight_;
            // 常設値の設定
            this.MarginLeft_  = 60;
            this.MarginButtom_ = 20;
            // The dialog widget stays at zero scale, and so invisible, until it is opened.
            this.dialogWidget_.transform.localScale = Vector3.zero;
        }

        public void Initialize(GameObject parentObject, EventDelegate commonCloseButtonDelegate)
        {
            // A second call logs an error and returns before the delegate is added, so this method
            // never attaches the close handler twice.
            if (this.isCompletedInitialize_)
            {
                Valdezo.Debug.Log.Error("既に初期化されているDialogが再度初期化されようとしました");
                return;
            }

            this.isCompletedInitialize_ = true;
            var commonCancelButton      = this.transform.FindChild(CommonCancelButtonName).gameObject;
            var cancelButton            = commonCancelButton.GetComponent<UIButton>();
            cancelButton.onClick.Add(commonCloseButtonDelegate);

            // NGUIのオブジェクトはrootのAnchorPointを参照するので
            // 親Objectの存在するAnchorPointを取得し、そこにダイアログの子オブジェクトとして
            // 追加してやることでrootのAchorPointを参照するようになる
            var parentRoot = NGUITools.GetRoot(this.gameObject);

            // With no root found, the dialog keeps its current parent and transform, but it still
            // counts as initialized.
            if (parentRoot == null)
            {
                return;
            }

            this.transform.parent = parentRoot.transform;
            this.transform.localPosition = Vector3.zero;
            this.transform.localScale    = Vector3.one;
            this.transform.localRotation = Quaternion.identity;
        }

        public void ChangeTitileSprite(string spriteName)
        {
            this.titleSprite_.spriteName = spriteName;
        }

        public void OpenDialog(float delay, float duration, System.Action completedOpenAction = null)
        {
            this.dialogWidget_.enabled = true;
            this.dialogWidget_.gameObject.SetActive(true);
            this.dialogWidget_.transform.localScale = Vector3.zero;

            // Buttons are disabled for the whole tween and re-enabled only in OnComplete, so
            // clicks during the open animation are ignored.
            SetChildrenButtonEnable(false);

            this.transform.DOScale(Vector3.one, duration).SetEase(Ease.InOutQuad).SetDelay(delay)
            .OnComplete(() =>
            {
                SetChildrenButtonEnable(true);

                if (completedOpenAction != null)
                {
                    completedOpenAction();
                }
            });
        }

        public void CloseDialog(float delay, float duration, System.Action completedCloseAction = null)
        {   
            // Nothing in this method re-enables the buttons; only a later OpenDialog does.
            SetChildrenButtonEnable(false);

            this.transform.DOScale(Vector3.zero, duration).SetEase(Ease.InOutQuad).SetDelay(delay)
            .OnComplete(() =>
            {
                if (completedCloseAction != null)
                {
                    completedCloseAction();
                }
            });
        }

        public void AddWidget(UIWidget target, int topAbsolute)
        {
            this.AddChild(target, topAbsolute);
            target.UpdateAnchors();

            // 子の分えり伸ばしてやる
            this.currentHeight_ += target.localSize.y + topAbsolute;
            this.dialogWidget_.SetRect(-this.currentWidth_ * 0.5f, -this.currentHeight_ * 0.5f, this.currentWidth_, currentHeight_);
            currentWidget_ = target;

            // The object is activated briefly so the anchors can update, then deactivated and
            // disabled again; OpenDialog turns it back on.
            this.dialogWidget_.gameObject.SetActive(true);
            this.dialogWidget_.transform.localScale = Vector3.zero;

            var children = target.GetComponentsInChildren<UIWidget>();
            // Example: with currentDepth_ at int.MaxValue-3 and child depths 0 to 5, currentDepth_
            // becomes int.MaxValue-8 and the children end up at int.MaxValue-8 to int.MaxValue-3.
            currentDepth_ -= GetMaxDepth(children);
            this.SetDepth(children, currentDepth_, currentDepth_);

            this.dialogWidget_.UpdateAnchors();
            this.dialogWidget_.gameObject.SetActive(false);
            this.dialogWidget_.enabled = false;
        }

        public void EndAddWidget()
        {
            this.currentHeight_ += this.MarginButtom_;
            this.dialogWidget_.SetRect(-this.currentWidth_ * 0.5f, -this.currentHeight_ * 0.5f, this.currentWidth_, currentHeight_);
            this.dialogWidget_.UpdateAnchors();
        }

        public void ClearDialog()
        {
            // 追加したオブジェクトを削除します
            var childCount = transform.childCount;
            
            for (var i = 0; i < childCount; ++i)
            {
                // Unity's Destroy is deferred to the end of the frame, so childCount and the
                // indices stay valid while the loop runs.
                var child = transform.GetChild(i).gameObject;

                // The close button, background and title are matched by their object names and
                // kept; every other child is destroyed.
                if (child.name == this.CommonCancelButtonName || child.name == this.BackgroudName || child.name == this.TitleSpriteName)
                {
                    continue;
                }

                Destroy(child);
            }

            this.currentWidget_ = titleSprite_;
            this.currentWidth_ = this.initialDialogWidth_;
            this.currentHeight_ = this.initialDialogHeight_;
            this.dialogWidget_.SetRect(-this.initialDialogWidth_ * 0.5f, -this.initialDialogHeight_ * 0.5f, this.initialDialogWidth_, currentHeight_);
            this.dialogWidget_.transform.localScale = Vector3.zero;
        }

        private void SetDepth(UIWidget[] widgets, int backgroundDepth, int targetDepth)
        {
            for (var i = 0; i < widgets.Length; ++i)
            {
                // A sum that wraps past int.MaxValue turns negative and is capped at int.MaxValue;
                // any other negative sum, such as from a negative child depth, is capped the same
                // way.
                if (targetDepth + widgets[i].depth >= 0)
                {
                    widgets[i].depth = widgets[i].depth + targetDepth;
                    continue;
                }
                // Max値以上の値を出そうとしたらIntMaxにしておく
                Valdezo.Debug.Log.Warning("IntMax値を超えるdepthの子供がいます: " + widgets[i].name);
                widgets[i].depth = Int32.MaxValue;
            }

            // The frame parts are reset on every call: the dialog widget and background go to
            // backgroundDepth, and the title and close button go one above it.
            this.dialogWidget_.depth = backgroundDepth;
            this.commonCancelButtonSprite_.depth = backgroundDepth + 1;
            this.titleSprite_.depth = backgroundDepth + 1;
            this.backgroundSprite_.depth = backgroundDepth;
        }

        private int GetMaxDepth(UIWidget[] widgets)
        {
            // An empty array returns int.MinValue.
            var depth = Int32.MinValue;

            foreach (var widget in widgets)
            {
                if (depth <= widget.depth)
                {
                    depth = widget.depth;
                }
            }

            return depth;
        }

        private void AddChild(UIWidget target, int topAbsolute)
        {
            NGUITools.SetLayer(target.gameObject, this.gameObject.layer);
            target.transform.parent        = this.transform;
            target.transform.localPosition = Vector3.zero;
            target.transform.localScale    = Vector3.one;
            target.transform.localRotation = Quaternion.identity;
            // Top relative 0 places the new widget's top edge topAbsolute pixels below the
            // previous widget's bottom edge. The bottom offset adds the widget's own height, so it
            // keeps its size: a widget 80 tall with topAbsolute 10 gets offsets of -10 and -90.
            target.topAnchor.target        = this.currentWidget_.transform;
            target.topAnchor.relative      = 0f;
            target.topAnchor.absolute      = -topAbsolute;
            target.bottomAnchor.target     = this.currentWidget_.transform;
            target.bottomAnchor.absolute   = -(int)target.localSize.y - topAbsolute;
        }

        private bool CheckWidth(float addedWidgetWidth)
        {
            if (this.currentWidth_ <= addedWidgetWidth + this.MarginLeft_ * 2)
            {
                this.currentWidth_ = addedWidgetWidth + this.MarginLeft_ * 2;
                return true;
            }

            return false;
        }

        private void SetChildrenButtonEnable(bool value)
        {
            // GetComponentsInChildren skips inactive objects by default, so buttons on inactive
            // children are not switched.
            var childButtons = this.GetComponentsInChildren<UIButton>();

            foreach (var child in childButtons)
            {
                child.enabled = value;
            }
        }
    }
}
