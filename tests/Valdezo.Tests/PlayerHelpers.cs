using System.Linq;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Tests
{
    /// <summary>Players signed in for a test, and what the shared pop-up shows (a text is its localisation key while none is loaded).</summary>
    public static class PlayerHelpers
    {
        /// <summary>A new player on a fresh device (Device.NewPlayer) with no pop-up left open by an earlier test.</summary>
        public static void SignIn()
        {
            Device.NewPlayer();
            CommonUIManager.Instance_.PopUp_.Deactivate();
        }

        public static bool PopupShown
        {
            get { return CommonUIManager.Instance_.PopUp_.IsShow(); }
        }

        public static string PopupTitle
        {
            get { return CommonUIManager.Instance_.PopUp_.GetComponentsInChildren<UILabel>(true).First(l => l.name == "TitleLabel").text; }
        }
    }
}
