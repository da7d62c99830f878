/*
 * Controls the in-game popup for continue, pause, their two confirmation steps and a failed
 * resource load. InitializeInGame finds the child parts and a sibling DialogCoroutine and
 * initializes them. OpenDialog records the mode, redraws every part for it, and opens the base
 * dialog only when none is open; CloseDialog resets the mode to None. The buttons share
 * DialogMode_ and CanExecDelegate_: each press checks and clears the flag, and OpenDialog sets it
 * again. While the purchase dialog is closed, Escape is routed to the same actions as the buttons.
 */
using UnityEngine;
using System;
using Valdezo.Dialog;

namespace Valdezo.Scene.InGame
{
    public class InGameDialog : BaseDialog
    {
        private Comment comment_;

        private Header header_;

        private LeftButton leftButton_;

        private RightButton rightButton_;

        private DialogCoroutine dialogCoroutine_;

        private CenterButton centerButton_;

        [SerializeField]
        private PurchaseDialog purchaseDialog_;

        /// <summary>
        /// Set true at the end of each OpenDialog, and false by CloseDialog or by a button taking a
        /// press, so further taps are ignored until the next open.
        /// </summary>
        public bool CanExecDelegate_
        {
            get;
            set;
        }

        /// <summary>
        /// None means no dialog is open. OpenDialog uses this to decide whether to run the base
        /// open.
        /// </summary>
        public DialogMode DialogMode_
        {
            get;
            private set;
        }

        public override void CloseDialog(Action complete = null, Action beforeHide = null, bool isPlayCloseSe = false)
        {
            // Both are reset before the base close, so an OpenDialog call from the completion
            // callback sees None and opens the base dialog again.
            DialogMode_ = DialogMode.None;
            CanExecDelegate_ = false;

            base.CloseDialog(complete, beforeHide, isPlayCloseSe);
        }

        /// <summary>
        /// Overridden with an empty body; Escape is handled in Update below instead.
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
        }

        public void InitializeInGame(InGameManagerBase inGameManager)
        {
            comment_ = InGameUtility.FindChild<Comment>("Comment", transform);
            header_ = InGameUtility.FindChild<Header>("Header", transform);
            leftButton_ = InGameUtility.FindChild<LeftButton>("LeftButton", transform);
            rightButton_ = InGameUtility.FindChild<RightButton>("RightButton", transform);
            // DialogCoroutine is looked up under the parent rather than under this dialog.
            dialogCoroutine_ = InGameUtility.FindChild<DialogCoroutine>("DialogCoroutine", transform.parent);
            centerButton_ = InGameUtility.FindChild<CenterButton>("CenterButton", transform);

            comment_.Initialize(inGameManager);
            leftButton_.Initialize(inGameManager, this);
            rightButton_.Initialize(inGameManager, this, dialogCoroutine_);
            dialogCoroutine_.Initialize(inGameManager);
            centerButton_.Initialize(inGameManager, this);
            Initialize();
            purchaseDialog_.Initialize();
            //UIRootUtillを使われると壊れるので、アニメーションの値を修正します。
            var dialogAnimationParam = DialogAnimationParam.Default_;
            // Example: an NGUI screen width of 960 gives fitConst 0.5, so the dialog opens to a
            // scale of (0.5, 0.5, 1).
            var fitConst = inGameManager.GetNGUIScreenSize().x / 1920.0f;
            dialogAnimationParam.ShowScale_ = new Vector3(fitConst, fitConst, 1f);
            DialogAnimationParam_ = dialogAnimationParam;
        }

        public void OpenDialog(DialogMode mode, Action callBack = null)
        {
            // Checked before the mode changes, so switching modes while the dialog is open only
            // redraws the parts and skips the base open.
            bool isOpenDialog = DialogMode_ == DialogMode.None;

            // A mode outside these five, including None, leaves DialogMode_ unchanged, and the
            // parts are redrawn for the current mode.
            switch (mode)
            {
                case DialogMode.Continue:
                    DialogMode_ = DialogMode.Continue;
                    break;
                case DialogMode.ContinueConfirm:
                    DialogMode_ = DialogMode.ContinueConfirm;
                    break;
                case DialogMode.Pause:
                    DialogMode_ = DialogMode.Pause;
                    break;
                case DialogMode.PauseConfirm:
                    DialogMode_ = DialogMode.PauseConfirm;
                    break;
                case DialogMode.FailedLoadResource:
                    DialogMode_ = DialogMode.FailedLoadResource;
                    break;
            }
            comment_.Show(DialogMode_);
            header_.Show(DialogMode_);
            leftButton_.Show(DialogMode_);
            rightButton_.Show(DialogMode_);
            centerButton_.Show(DialogMode_);

            if (isOpenDialog)
            {
                base.OpenDialog(callBack);
            }

            // Set after the base open call, so presses are accepted as soon as OpenDialog returns.
            CanExecDelegate_ = true;
        }


        public void OpenPurchase()
        {
            // When the purchase dialog closes, this dialog reopens in Continue mode.
            purchaseDialog_.OpenPurchase(() => { OpenDialog(DialogMode.Continue); });
        }

        private void Update()
        {
            // While the purchase dialog is open it handles Escape itself, so this dialog ignores
            // the key.
            if (purchaseDialog_.IsOpenPurchase())
            {
                return;
            }
            //ダイアログ上での戻るボタン入力を有効にしてます。
            if (!Input.GetKeyDown(KeyCode.Escape))
            {
                return;
            }

            // Escape calls the Exec methods directly, without checking CanExecDelegate_. Pause
            // goes to the right button's resume and the other three go to the left button;
            // FailedLoadResource and None ignore the key.
            switch (DialogMode_)
            {
                case DialogMode.Continue:
                    leftButton_.ExecContinue();
                    break;
                case DialogMode.ContinueConfirm:
                    leftButton_.ExecContinueConfirm();
                    break;
                case DialogMode.Pause:
                    rightButton_.ExecPause();
                    break;
                case DialogMode.PauseConfirm:
                    leftButton_.ExecPauseConfirm();
                    break;
            }
        }
    }
}
