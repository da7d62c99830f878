/*
 * Abstract base for scene root components that require a UIRoot. On Awake it refreshes the common
 * UI anchors, makes sure the GameManager exists, registers itself with it and clears the texture
 * cache. Only then does it call the OnAwake hook, which subclasses override. Its protected
 * properties forward to the shared CommonUIManager widgets each time they are read, so derived
 * managers hold no references of their own. CachedPanel_ looks up the UIPanel the first time it is
 * needed.
 */
using Valdezo.Scene.CommonUI;
using UnityEngine;

namespace Valdezo.Scene
{
    [RequireComponent(typeof(UIRoot))]
    public abstract class ValdezoSceneManagerBase : MonoBehaviour
    {
        public UIPanel CachedPanel_
        {
            get
            {
                // Unity's bool check treats a destroyed panel as false, so the lookup runs again.
                // If no UIPanel is attached, the lookup repeats on every get.
                if (!panel_)
                {
                    panel_ = GetComponent<UIPanel>();
                }
                return panel_;
            }
        }

        private UIPanel panel_;

        /* プロパティ ------------------------------------- */
        protected CommonUI.Menu Menu_ { get { return CommonUIManager.Instance_.Menu_; } }
        protected CommonUI.Marquee Marquee_ { get { return CommonUIManager.Instance_.Marquee_; } }
        protected CommonUI.UserStatusHeader UserStatusHeader_ { get { return CommonUIManager.Instance_.UserStatusHeader_; } }
        protected CommonUI.DisplayHeader DisplayHeader_ { get { return CommonUIManager.Instance_.DisplayHeader_; } }
        protected CommonUI.PopUpDefinition.PopUp PopUp_ { get { return CommonUIManager.Instance_.PopUp_; } }
        protected CommonUI.Background Background_ { get { return CommonUIManager.Instance_.Background_; } }
        protected CommonUI.Modal Modal_ { get { return CommonUIManager.Instance_.Modal_; } }
        protected CommonUI.Curtain Curtain_ { get { return CommonUIManager.Instance_.Curtain_; } }

        /* メソッド --------------------------------------- */
        /// <summary>
        /// ゲーム初期化処理を行う.
        /// Awake関数から呼ばれる.
        /// 派生クラスでオーバーライドして利用.
        /// </summary>
        protected virtual void OnAwake() { }

        /* Unityイベント --------------------------- */
        void Awake()
        {
            CommonUIManager.Instance_.UpdateAnchor();
            // CreateInstance must come first, because Instance_ is read on the very next line.
            GameManager.CreateInstance();
            GameManager.Instance_.RegistSceneManagerRef(this);
            Valdezo.Common.TextureCacher.AllClear();

            // Runs last, so overrides see updated anchors, a registered manager and an empty
            // texture cache.
            OnAwake();
        }
    }
}
