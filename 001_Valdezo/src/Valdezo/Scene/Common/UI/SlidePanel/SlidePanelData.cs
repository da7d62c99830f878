/*
 * Abstract base for the entries a slide panel shows; each entry holds a grid point that starts at
 * (0, 0).
 */
using Valdezo.Common;

namespace Valdezo.Scene.Common.UI.SlidePanel
{
    /// <summary>
    /// スライドパネルに表示するデータの基底クラス
    /// </summary>
    public abstract class SlidePanelData
    {
        public Valdezo.Common.Point point = new Valdezo.Common.Point(0, 0);

        protected SlidePanelData()
        {
        }
    }
}
