/*
 * Ties one cell of a slide panel to the grid point it shows and gives out its Transform, which is
 * looked up once and then kept.
 */
using UnityEngine;

namespace Valdezo.Scene.Common.UI.SlidePanel
{
    /// <summary>
    /// スライドパネルの1マス分のコンテナー
    /// </summary>
    public class SlidePanelContainer : MonoBehaviour
    {
        /// <summary>
        /// The grid point this container shows.
        /// </summary>
        public Valdezo.Common.Point point = new Valdezo.Common.Point(0, 0);

        private Transform cachedTransform_;

        public Transform CachedTransform
        {
            get
            {
                // The first read stores the component's transform, and every later read returns
                // that stored value.
                if (cachedTransform_ == null)
                {
                    cachedTransform_ = transform;
                }
                return cachedTransform_;
            }
        }
    }
}
