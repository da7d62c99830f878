/*
 * Drives the dialog's centre button, which is shown only in FailedLoadResource mode, labelled with
 * the OK text. Initialize must run first to hand over the game manager and the dialog. A press
 * goes through ExecuteEventDelegate, which clears the dialog's CanExecDelegate_ flag so each
 * opening takes only one press, then closes the dialog and calls OnFailedLoad3DResources from the
 * close callback.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    public class CenterButton : MonoBehaviour
    {
        private const string OK_ = "OK";

        private const string SeNameOk_ = "se_001_ok";

        private InGameDialog dialog_;

        private InGameManagerBase inGameManagerBase_;

        [SerializeField]
        private UILabel label_;

        public void Initialize(InGameManagerBase ingameManager, InGameDialog dialog)
        {
            inGameManagerBase_ = ingameManager;
            dialog_ = dialog;
        }

        /// <summary>
        /// The four continue and pause modes hide the button, and FailedLoadResource shows it with
        /// the OK text and returns early. In the hidden modes, and in None, the label object is
        /// still switched on.
        /// </summary>
        public void Show(DialogMode mode)
        {
            switch (mode)
            {
                case DialogMode.Continue:
                case DialogMode.ContinueConfirm:
                case DialogMode.Pause:
                case DialogMode.PauseConfirm:
                    gameObject.SetActive(false);
                    break;
                case DialogMode.FailedLoadResource:
                    gameObject.SetActive(true);
                    label_.text = OK_;
                    return;
            }
            label_.cachedGameObject.SetActive(true);
        }

        public void ExecuteEventDelegate()
        {
            if (!dialog_.CanExecDelegate_)
            {
                return;
            }
            dialog_.CanExecDelegate_ = false;

            switch (dialog_.DialogMode_)
            {
                case DialogMode.FailedLoadResource:
                    ExecFailedLoadResouceContinue();
                    break;
            }
        }

        public void ExecFailedLoadResouceContinue()
        {
            //LoadResourceで失敗する時は、InGameManager.Start()で失敗したときだけなので
            dialog_.CloseDialog(
                () =>
                {
                    //Startの残りの処理を実行します。
                    inGameManagerBase_.OnFailedLoad3DResources();
                });

            // The OK sound is requested right after CloseDialog is called, not from its callback.
            MainSoundManager.Instance_.InGamePlaySE(SeNameOk_);
        }
    }
}
