using Valdezo.Data;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.CommonUI
{
    /// <summary>
    /// ローディング制御.
    /// </summary>
    public class Spinner : MonoBehaviour
    {
        /// <summary>
        /// 親Panel.
        /// </summary>
        private UIPanel panel_;

        /// <summary>
        /// モーダルレイヤー.
        /// </summary>
        [SerializeField] private GameObject modalLayer_;

        /// <summary>
        /// 進行率ラベル.
        /// </summary>
        [SerializeField] private UILabel percent_;

        /// <summary>
        /// 件数ラベル.
        /// </summary>
        [SerializeField] private UILabel count_;
        
        /// <summary>
        /// 親Panelのキャッシュ取得.
        /// </summary>
        private UIPanel CachedPanel_
        {
            get
            {
                // The panel is looked up once and fetched again only if it has been destroyed.
                if (!panel_)
                {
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
        /// 非アクティブで表示する.
        /// </summary>
        private void Awake()
        {
            // The spinner starts hidden until Active is called.
            CachedGameObject_.SetActive(false);
        }


        /// <summary>
        /// 表示.
        /// </summary>
        public void Active()
        {
            CachedGameObject_.SetActive(true);
        }

        /// <summary>
        /// 非表示.
        /// </summary>
        public void Deactive()
        {
            // Only the spinner's own GameObject is deactivated. The modal layer field is not
            // touched by Active or Deactive.
            CachedGameObject_.SetActive(false);
        }

        /// <summary>
        /// ローディング表示状態を返す.
        /// true:表示中,false:非表示中.
        /// </summary>
        public bool IsActive()
        {
            // activeSelf ignores the parents, so this can be true while the spinner is not visible
            // in the hierarchy.
            return CachedGameObject_.activeSelf;
        }

        /// <summary>
        /// 進行状況.
        /// </summary>
        /// <param name="p">進行率.</param>
        /// <param name="successCounter">通信回数.</param>
        /// <param name="downloadFileTotalCount">ダウンロードファイル総数.</param>
        public void Progression(float p,
            int successCounter = 0,
            int downloadFileTotalCount = 0)
        {
        }
    }
}
