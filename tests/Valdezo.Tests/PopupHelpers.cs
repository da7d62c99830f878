using System.Linq;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Tests
{
    /// <summary>What the shared pop-up shows (its title label; a text is its localisation key while none is loaded).</summary>
    public static class PopupHelpers
    {
        public static bool Shown
        {
            get { return CommonUIManager.Instance_.PopUp_.IsShow(); }
        }

        public static string Title
        {
            get { return CommonUIManager.Instance_.PopUp_.GetComponentsInChildren<UILabel>(true).First(l => l.name == "TitleLabel").text; }
        }
    }
}
