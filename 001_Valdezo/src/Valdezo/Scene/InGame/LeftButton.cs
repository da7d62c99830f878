/*
 * Drives the dialog's left button. It is labelled Retire in Continue and Pause, labelled Back in
 * the two confirmation modes, and hidden for FailedLoadResource. A press goes through
 * ExecuteEventDelegate, which is guarded by the dialog's CanExecDelegate_ flag, to an Exec method.
 * That method closes the dialog and reopens it in the paired mode: Continue and ContinueConfirm
 * swap, as do Pause and PauseConfirm. Each of these steps plays the cancel sound.
 */
using UnityEngine;
using Valdezo.Data;

namespace Valdezo.Scene.InGame
{
    public class LeftButton : MonoBehaviour
    {
        private const string Back = "戻る";

        private const string Retire = "諦める";

        private const string Cancel = "いいえ";

        private const string SeNameCancel_ = "se_002_cancel";

        private InGameDialog dialog_;

        [SerializeField]
        private UILabel label_;

        public void Initialize(InGameManagerBase ingameManager, InGameDialog dialog)
        {
            dialog_ = dialog;
        }

        public void Show(DialogMode mode)
        {
            // The button is activated first and hidden only for FailedLoadResource, which returns
            // before the label and position code.
            gameObject.SetActive(true);

            switch (mode)
            {
                case DialogMode.Continue:
                case DialogMode.Pause:
                    label_.text = Retire;
                    break;
                case DialogMode.ContinueConfirm:
                case DialogMode.PauseConfirm:
                    label_.text = Back;
                    break;
                case DialogMode.FailedLoadResource:
                    gameObject.SetActive(false);
                    return;
            }

            label_.cachedGameObject.SetActive(true);

            //コンテニューの時座標を移動
            if (mode == DialogMode.Continue)
            {

                // In Continue mode the button moves to (0, -310) only when a notice start date is
                // set on the shop list or title response and a purchase is needed; RightButton
                // hides itself under the same condition. Otherwise Continue keeps its last
                // position, and every other mode that reaches this point uses (-310, -310).
                if (!string.IsNullOrEmpty(DataManager.ResponseShopList.NoticeStartDate)
                    || !string.IsNullOrEmpty(DataManager.ResponseManageTitle.NoticeStartDate))
                {
                    //コンテニューが消されますが保険です
                    if (IsRequirePurchase())
                    {
                        gameObject.transform.localPosition = new Vector3(0, -310, 0);

                    }
                }
            }
            else
            {
                gameObject.transform.localPosition = new Vector3(-310, -310, 0);
            }
        }

        /// <summary>
        /// True when the stones needed to continue exceed the player's StoneCount, or when the
        /// lookup returns -9999, which is logged as an error. Example: 10 needed with 8 held gives
        /// true, and 10 needed with 10 held gives false.
        /// </summary>
        private bool IsRequirePurchase()
        {
            int a = InGameUtility.GetUseStoneByContinue(); //スタートストーン＋コンテニュー消費ストーン

            if (a == -9999)
            {
                Valdezo.Debug.Log.Error("必要有料通貨の取得エラー");
                return true;
            }

            int b = DataManager.PlayerData.StoneInfo.StoneCount;
            if (a > b)
            {
                return true;
            }
            return false;
        }

        public void ExecuteEventDelegate()
        {
            if (!dialog_.CanExecDelegate_)
            {
                return;
            }
            // The flag is cleared before dispatch. FailedLoadResource and None fall through and
            // leave it cleared until the next OpenDialog.
            dialog_.CanExecDelegate_ = false;

            switch (dialog_.DialogMode_)
            {
                case DialogMode.Continue:
                    ExecContinue();
                    break;
                case DialogMode.Pause:
                    ExecPause();
                    break;
                case DialogMode.ContinueConfirm:
                    ExecContinueConfirm();
                    break;
                case DialogMode.PauseConfirm:
                    ExecPauseConfirm();
                    break;
            }
        }

        /// <summary>
        /// CloseDialog resets the mode to None first, so the OpenDialog in the callback runs the
        /// base open again instead of only redrawing.
        /// </summary>
        public void ExecContinue()
        {
            dialog_.CloseDialog(
                () =>
                {
                    dialog_.OpenDialog(DialogMode.ContinueConfirm);
                });

            MainSoundManager.Instance_.InGamePlaySE(SeNameCancel_);
        }

        /// <summary>
        /// Not public, so it is reached only through ExecuteEventDelegate. Escape in Pause goes to
        /// the right button instead.
        /// </summary>
        void ExecPause()
        {
            dialog_.CloseDialog(
                () =>
                {
                    dialog_.OpenDialog(DialogMode.PauseConfirm);
                });

            MainSoundManager.Instance_.InGamePlaySE(SeNameCancel_);
        }

        /// <summary>
        /// Going back from PauseConfirm reopens the dialog in Pause mode.
        /// </summary>
        public void ExecPauseConfirm()
        {
            dialog_.CloseDialog(
                () =>
                {
                    dialog_.OpenDialog(DialogMode.Pause);
                });

            MainSoundManager.Instance_.InGamePlaySE(SeNameCancel_);
        }

        public void ExecContinueConfirm()
        {
            dialog_.CloseDialog(
             () =>
             {
                 dialog_.OpenDialog(DialogMode.Continue);
             });

            MainSoundManager.Instance_.InGamePlaySE(SeNameCancel_);
        }
    }
}
