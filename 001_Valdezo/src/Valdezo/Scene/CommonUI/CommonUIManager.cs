/*
 * Holds the shared UI layer as one object kept across scene loads, created on demand from a prefab
 * in Resources when none exists. Awake registers the menu, avatar, user status header, display
 * header and marquee in a list. Hide, Show and their animated forms fan out to those five, and the
 * animated forms return the longest tween so a caller can wait on a single tween for the group.
 * SetAnchor pins a widget to one edge of this root while keeping its size. The avatar panel depth
 * can be raised and later restored to the value read in Awake.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using Valdezo.Utility;
using Valdezo.Avatar;
using Valdezo.Scene.CommonUI.DetailPopUp;
using Valdezo.Scene.CommonUI.PopUpDefinition;
using Valdezo.Dialog;
using Valdezo.Scene.Home.Girls.Popup;
using Valdezo.Dialog.Costume;

namespace Valdezo.Scene.CommonUI
{
    [RequireComponent(typeof(UIRoot))]
    public class CommonUIManager : MonoBehaviour, ICommonUI
    {
        // メンバ変数
        private List<ICommonUI> commonUIList_ = new List<ICommonUI>();
        private UIPanel panel_;

        //---------シングルトン---------
        private static CommonUIManager instance_;	//シングルトンオブジェクト

        [SerializeField]
        private Camera backgroundCamera_ = null;
        [SerializeField]
        private Menu menu_ = null;
        [SerializeField]
        private Marquee marquee_ = null;
        [SerializeField]
        private AvatarManager avatarManager_ = null;
        [SerializeField]
        private UIPanel avatarParentPanel_ = null;
        [SerializeField]
        private AvatarTexture avatar_ = null;
        [SerializeField]
        private UserStatusHeader userStatusHeader_ = null;
        [SerializeField]
        private DisplayHeader displayHeader_ = null;
        [SerializeField]
        private GameObject backgroundPanel_ = null;
        [SerializeField]
        private Background background_ = null;
        [SerializeField]
        private Modal modal_ = null;
        [SerializeField]
        private Curtain curtain_ = null;
        [SerializeField]
        private PopUp popUp_ = null;
        [SerializeField]
        private DetailPopupManager detailPopUp_ = null;
        [SerializeField]
        private Spinner spinner_ = null;
        [SerializeField]
        private DialogsManager dialogsManager_ = null;
        [SerializeField]
        private CommonNotification commonNotification_ = null;
        [SerializeField]
        private MenuDialogController menuDialogController_ = null;
        /// <summary>
        /// Set in Awake and used as the anchor target by the four edge setters, so SetAnchor needs
        /// Awake to have run first.
        /// </summary>
        private Transform cachedTransform_ = null;

        /// <summary>
        /// Depth of avatarParentPanel_ read once in Awake; ResetAvatarParentPanelDepth returns the
        /// panel to it.
        /// </summary>
        private int avatarParentPanelDefaultDepth;

        // プロパティ
        public static CommonUIManager Instance_
        {
            // CreateInstance runs first, so callers get a woken instance without setting it up
            // themselves. If a CommonUIManager is already in the scene but has not woken yet,
            // CreateInstance returns early and this getter yields null.
            get
            {
                CommonUIManager.CreateInstance();
                return instance_;
            }
        }
        public Camera BackgroundCamera_
        {
            get
            {
                return backgroundCamera_;
            }
        }
        public UIPanel Panel_
        {
            get
            {
                // Looked up with GetComponent on first access and kept; UpdateAnchor reads the
                // panel through here.
                if (!panel_)
                {
                    panel_ = GetComponent<UIPanel>();
                }
                return panel_;
            }
        }
        public Menu Menu_
        {
            get
            {
                return menu_;
            }
        }
        public Marquee Marquee_
        {
            get
            {
                return marquee_;
            }
        }
        public AvatarManager AvatarManager_
        {
            get
            {
                return avatarManager_;
            }
        }
        public AvatarTexture Avatar_
        {
            get
            {
                return avatar_;
            }
        }
        public UserStatusHeader UserStatusHeader_
        {
            get
            {
                return userStatusHeader_;
            }
        }
        public DisplayHeader DisplayHeader_
        {
            get
            {
                return displayHeader_;
            }
        }
        public PopUp PopUp_
        {
            get
            {
                return popUp_;
            }
        }
        public DetailPopupManager DetailPopUp_
        {
            get
            {
                return detailPopUp_;
            }
        }
        public Spinner Spinner_
        {
            get
            {
                return spinner_;
            }
        }
        public GameObject BackgroundPanel
        {
            get
            {
                return backgroundPanel_;
            }
        }
        public Background Background_
        {
            get
            {
                return background_;
            }
        }
        public Modal Modal_
        {
            get
            {
                return modal_;
            }
        }
        public Curtain Curtain_
        {
            get
            {
                return curtain_;
            }
        }
        public CommonNotification CommonNotification_
        {
            get
            {
                return commonNotification_;
            }
        }
        public DialogsManager DialogsManager_
        {
            get
            {
                return dialogsManager_;
            }
        }
        public MenuDialogController MenuDialogController_
        {
            get
            {
                return menuDialogController_;
            }
        }

        // static
        public static DisplayHeader DisplayHeaderToUseInOnDestroy
        {
            get
            {
                // Reads the static field without creating anything, so code in OnDestroy during
                // shutdown or scene unload gets null rather than loading a new prefab.
                if (instance_ != null)
                {
                    return instance_.displayHeader_;
                }
                return null;
            }
        }

        public static DialogsManager DialogsManagerToUseInOnDestroy_
        {
            get
            {
                // Same null-returning rule as DisplayHeaderToUseInOnDestroy.
                if (instance_ != null)
                {
                    return instance_.dialogsManager_;
                }
                return null;
            }
        }

        public static bool ExistInstance
        {
            get
            {
                // Checks only the static field, so an object in the scene that has not woken yet
                // counts as absent.
                return (instance_ != null);
            }
        }

        // メソッド
        public static void CreateInstance()
        {
            // Returns when an instance is recorded or any CommonUIManager is loaded, so this path
            // instantiates the prefab only while none exists.
            if (instance_ != null || FindObjectOfType(typeof(CommonUIManager)))
            {
                return;
            }

            GameObject g = Instantiate(Resources.Load("Prefab/" + "" + "CommonUI_"), Vector3.zero, Quaternion.identity) as GameObject;
            g.name = typeof(CommonUIManager).ToString();

            instance_ = g.GetComponent<CommonUIManager>();

            // Called directly so the parts are registered before Instance_ returns. Whichever of
            // this call and Unity's own Awake comes second returns at once through isAlreadyAwake.
            instance_.Awake();
        }

        private bool isAlreadyAwake = false;
        private void Awake()
        {
            if (isAlreadyAwake)
            {
                return;
            }
            isAlreadyAwake = true;

            instance_ = this;

            // Keeps this object and its children alive across scene loads.
            DontDestroyOnLoad(this);

            cachedTransform_ = base.transform;

            // Only these five parts receive Hide, Show and the animated forms, in this order. The
            // modal, curtain, popups and the other fields are reached through their own properties
            // instead.
            commonUIList_.Add(this.Menu_);
            commonUIList_.Add(this.Avatar_);
            commonUIList_.Add(this.UserStatusHeader_);
            commonUIList_.Add(this.DisplayHeader_);
            commonUIList_.Add(this.Marquee_);

            // avatarParentPanel_ must be assigned in the prefab, since its depth is read here as
            // the baseline.
            avatarParentPanelDefaultDepth = avatarParentPanel_.depth;
        }

        public void Hide()
        {
            // Forwards to each registered part in list order. This object is not in its own list,
            // so there is no recursion.
            foreach (var i in commonUIList_)
            {
                i.Hide();
            }
        }

        public void Show(DisplayStatus target)
        {
            foreach (var i in commonUIList_)
            {
                i.Show(target);
            }
        }

        public Tweener HideAnimation(DisplayStatus current, DisplayStatus target)
        {
            // Keeps the longest non-null tween. For example, parts returning 0.2 s, null and 0.5 s
            // give the 0.5 s tween. Equal durations keep the earliest because the comparison is
            // strict, and null comes back when no part animates.
            Tweener retTweener = null;
            foreach (var i in commonUIList_)
            {
                var newTweener = i.HideAnimation(current, target);
                if (newTweener == null)
                {
                    continue;
                }

                if (retTweener == null || retTweener.Duration() < newTweener.Duration())
                {
                    retTweener = newTweener;
                }
            }
            return retTweener;
        }

        public Tweener ShowAnimation(DisplayStatus current, DisplayStatus target)
        {
            // Same longest-tween selection as HideAnimation.
            Tweener retTweener = null;
            foreach (var i in commonUIList_)
            {
                var newTweener = i.ShowAnimation(current, target);
                if (newTweener == null)
                {
                    continue;
                }

                if (retTweener == null || retTweener.Duration() < newTweener.Duration())
                {
                    retTweener = newTweener;
                }
            }
            return retTweener;
        }

        public void UpdateAnchor()
        {
            // Has the root UIPanel reset and recompute its anchors, for example after SetAnchor
            // has retargeted a widget.
            Panel_.ResetAndUpdateAnchors();
            return;
        }

        public void SetAnchor(AnchorPointType anchorType, UIWidget targetWidget, int absolute)
        {
            // absolute is the pixel offset of the chosen edge from the same edge of this root. Any
            // other AnchorPointType value leaves the widget unchanged.
            if (anchorType == AnchorPointType.TargetBottom)
            {
                SetBottomAnchor(targetWidget, absolute);
            }
            else if (anchorType == AnchorPointType.TargetTop)
            {
                SetTopAnchor(targetWidget, absolute);
            }
            else if (anchorType == AnchorPointType.TargetLeft)
            {
                SetLeftAnchor(targetWidget, absolute);
            }
            else if (anchorType == AnchorPointType.TargetRight)
            {
                SetRightAnchor(targetWidget, absolute);
            }
            return;
        }

        /// <summary>
        /// Anchors top and bottom to the root's top edge (relative 1), with bottom one current
        /// height below top. For example, absolute -20 with height 100 gives top -20 and bottom
        /// -120. Left and right anchors stay as they are.
        /// </summary>
        private void SetTopAnchor(UIWidget targetWidget, int absolute)
        {
            var location = targetWidget.localSize;

            targetWidget.topAnchor.target = cachedTransform_;
            targetWidget.topAnchor.relative = 1f;
            targetWidget.topAnchor.absolute = absolute;

            targetWidget.bottomAnchor.target = cachedTransform_;
            targetWidget.bottomAnchor.relative = 1f;
            targetWidget.bottomAnchor.absolute = Mathf.RoundToInt(absolute - location.y);

            return;
        }

        /// <summary>
        /// Mirror of SetTopAnchor on the root's bottom edge (relative 0). For example, absolute 10
        /// with height 80.4 gives bottom 10 and top RoundToInt(90.4) = 90.
        /// </summary>
        private void SetBottomAnchor(UIWidget targetWidget, int absolute)
        {
            var location = targetWidget.localSize;

            targetWidget.topAnchor.target = cachedTransform_;
            targetWidget.topAnchor.relative = 0f;
            targetWidget.topAnchor.absolute = Mathf.RoundToInt(absolute + location.y);

            targetWidget.bottomAnchor.target = cachedTransform_;
            targetWidget.bottomAnchor.relative = 0f;
            targetWidget.bottomAnchor.absolute = absolute;

            return;
        }

        /// <summary>
        /// Anchors left and right to the root's right edge (relative 1), with left one width
        /// inward. For example, absolute -10 with width 200 gives right -10 and left -210. Top and
        /// bottom stay untouched.
        /// </summary>
        private void SetRightAnchor(UIWidget targetWidget, int absolute)
        {
            var location = targetWidget.localSize;

            targetWidget.rightAnchor.target = cachedTransform_;
            targetWidget.rightAnchor.relative = 1f;
            targetWidget.rightAnchor.absolute = absolute;

            targetWidget.leftAnchor.target = cachedTransform_;
            targetWidget.leftAnchor.relative = 1f;
            targetWidget.leftAnchor.absolute = Mathf.RoundToInt(absolute - location.x);

            return;
        }

        /// <summary>
        /// Anchors both sides to the root's left edge (relative 0), with right at absolute plus
        /// width. For example, absolute 16 with width 120 gives left 16 and right 136.
        /// </summary>
        private void SetLeftAnchor(UIWidget targetWidget, int absolute)
        {
            var location = targetWidget.localSize;

            targetWidget.rightAnchor.target = cachedTransform_;
            targetWidget.rightAnchor.relative = 0f;
            targetWidget.rightAnchor.absolute = Mathf.RoundToInt(absolute + location.x);

            targetWidget.leftAnchor.target = cachedTransform_;
            targetWidget.leftAnchor.relative = 0f;
            targetWidget.leftAnchor.absolute = absolute;

            return;
        }

        public void SetAvatarParentPanelDepth(int targetDepth)
        {
            // No range check is made; the depth holds until ResetAvatarParentPanelDepth restores
            // the Awake value.
            avatarParentPanel_.depth = targetDepth;
            return;
        }

        public void ResetAvatarParentPanelDepth()
        {
            avatarParentPanel_.depth = avatarParentPanelDefaultDepth;
            return;
        }
    }
}
