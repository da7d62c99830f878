/*
 * Switches a layer's panel GameObject on and off, and can keep it active only while a synchronous
 * action runs.
 */
using System;
using UnityEngine;

namespace Valdezo.Scene.CommonUI
{
    /// <summary>
    /// 共通UIに配置する暗転機能レイヤーに付いている、共通の有効化操作. 
    /// </summary>
    public class Modal : MonoBehaviour
    {
        /// <summary>
        /// 親Panel.
        /// </summary>
        private UIPanel panel_;

        /// <summary>
        /// 親Panelのキャッシュ取得.
        /// </summary>
        private UIPanel CachedPanel_
        {
            get
            {
                if (!panel_)
                {
                    // The UIPanel is looked up once on this object, and every other member reaches
                    // the GameObject through it.
                    panel_ = GetComponent<UIPanel>();
                }
                return panel_;
            }
        }

        /// <summary>
        /// 親GameObjectのキャッシュ取得.
        /// </summary>
        private GameObject CachedGameObject_ { get { return CachedPanel_.cachedGameObject; } }

        /// <summary>
        /// 親GameObjectの状態を返す.
        /// true:アクティブ状態,false:非アクティブ状態.
        /// </summary>
        public bool IsActive_ { get { return CachedGameObject_.activeSelf; } }

        /// <summary>
        /// アクティブにする.
        /// </summary>
        public void Activate()
        {
            CachedGameObject_.SetActive(true);
        }

        /// <summary>
        /// 非アクティブにする.
        /// </summary>
        public void Deactivate()
        {
            CachedGameObject_.SetActive(false);
        }

        /// <summary>
        /// Modal有効化しての何らかの操作.
        /// </summary>
        public void ExecAction(Action action)
        {
            // The layer is active only during this call, so work the action leaves for later
            // frames runs with it inactive; if the action throws, Deactivate is not reached and
            // the layer stays active.
            Activate();
            action();
            Deactivate();
        }
    }
}
