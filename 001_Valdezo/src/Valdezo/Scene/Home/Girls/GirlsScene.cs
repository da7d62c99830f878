/*
 * Scene manager that exposes its serialized scroll view, player info panel and popup manager, plus
 * a GirlsUtility, through read-only properties.
 */
using Valdezo.ScrollView;
using Valdezo.Scene.Home.Girls.Popup;

namespace Valdezo.Scene.Home.Girls
{
    public class GirlsScene : ValdezoSceneManagerBase
    {
        [UnityEngine.SerializeField]
        ScrollViewManager scrollView_;
        [UnityEngine.SerializeField]
        GirlsPlayerInfo girlsPlayerInfo_;
        [UnityEngine.SerializeField]
        GirlsPopupManager girlsPopup_;

        public GirlsUtility girlsUtility_ = new GirlsUtility();
        /// <summary>
        /// Static, so every GirlsScene instance shares this one GirlsData, and the data outlives
        /// any single instance.
        /// </summary>
        public static GirlsData girlsData = new GirlsData();

        public ScrollViewManager ScrollView_ {
            get { return scrollView_; }
        }

        public GirlsPlayerInfo GirlsPlayerInfo_ {
            get { return girlsPlayerInfo_; }
        }

        public GirlsUtility GirlsUtility_ {
            get { return girlsUtility_; }
        }

        public GirlsPopupManager GirlsPopup_ {
            get { return girlsPopup_; }
        }
    }
}
