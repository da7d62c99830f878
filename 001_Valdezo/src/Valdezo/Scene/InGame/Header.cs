/*
 * Sets the dialog's header text for the mode: one text for both continue modes, one for both pause
 * modes, and one for FailedLoadResource.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    public class Header : MonoBehaviour
    {
        private const string Continue = "パフォーマンス失敗＞＜";

        private const string Pause = "一時停止";

        private const string FailedLoadResource = "データ読み込み";

        [SerializeField]
        private UILabel headerMessage_;

        public void Show(DialogMode mode)
        {
            // Any other mode, such as None, leaves the previous header text in place.
            switch (mode)
            {
                case DialogMode.Continue:
                case DialogMode.ContinueConfirm:
                    headerMessage_.text = Continue;
                    break;
                case DialogMode.Pause:
                case DialogMode.PauseConfirm:
                    headerMessage_.text = Pause;
                    break;
                case DialogMode.FailedLoadResource:
                    headerMessage_.text = FailedLoadResource;
                    break;
            }
        }
    }
}
