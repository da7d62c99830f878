using System.Linq;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Tests
{
    /// <summary>What the shared pop-up shows (its title label; a text is its localisation key while none is loaded).</summary>
    public static class PopupHelpers
    {
        /// <summary>A new player signed in (Game.SignIn) with no pop-up left open by an earlier test.</summary>
        public static void SignIn()
        {
            Game.SignIn();
            CommonUIManager.Instance_.PopUp_.Deactivate();
        }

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
