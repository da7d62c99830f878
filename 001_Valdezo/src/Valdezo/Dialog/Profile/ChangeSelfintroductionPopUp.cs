/*
 * Edits the player's self-introduction in a popup. OpenDialog loads the localized header texts,
 * fills the text box from the stored comment, stores the change callback and opens the base
 * dialog. Validation runs when the text box submits and again when the change button is pressed.
 * Each run updates one permit flag, and that flag decides whether the change button is enabled. A
 * valid press sends the comment to the server and, unless the player data reports an NG word,
 * shows a notification and closes with the stored change callback; closing by any path clears the
 * flag.
 */
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using System;
using UnityEngine;

namespace Valdezo.Dialog.Profile
{
    public class ChangeSelfintroductionPopUp : BaseDialog
    {
        [SerializeField]
        private UISprite backGround_;
        [SerializeField]
        private UISprite title_;
        [SerializeField]
        private TextBoxObject textBox_;
        [SerializeField]
        private ButtonObject changeButton_;
        [SerializeField]
        private ButtonObject cancelButton_;

        private Action changeButtonAction_;
        private Action cancelButtonAction_;

        /// <summary>
        /// Only validation sets this. It is false on open, so the change button stays disabled
        /// until a submit validates non-blank text within the limit.
        /// </summary>
        private bool isIntroductionPermit_;

        /// <summary>
        /// Maximum accepted length in UTF-16 chars: 40 characters pass and 41 fail. The same number
        /// is formatted into the header texts.
        /// </summary>
        private readonly int IntroductionOverLimitNum = 40;

        private string CharLimitOverColor = string.Empty;
        private string CharLimitOverText = string.Empty;
        private string CharLimitText = string.Empty;

        /// <summary>
        /// Currently just equals isIntroductionPermit_; the setter gives CloseDialog one place to
        /// reset the state.
        /// </summary>
        private bool isAllPermit
        {
            get
            {                
                if (isIntroductionPermit_) { return true; }
                return false;
            }
            set
            {
                isIntroductionPermit_ = value;
            }
        }
     
        /// <summary>
        /// EventDelegate.Set replaces any handler list already on each event, so repeated awakes do
        /// not stack handlers.
        /// </summary>
        protected override void OnAwake()
        {
            EventDelegate.Set(textBox_.Input_.onSubmit, IntroductionTextBoxDelegateMethod);
            EventDelegate.Set(changeButton_.Button_.onClick, ChangeButtonDelegateMethod);
            EventDelegate.Set(cancelButton_.Button_.onClick, CancelButtonDelegateMethod);
        }

        private void InitConstForLocalization()
        {
            CharLimitOverColor = Localization.Get("Profile_Selfintroduction_CharLimitOverColor");
            CharLimitOverText = Localization.Get("Profile_Selfintroduction_CharLimitOverText");
            CharLimitText = Localization.Get("Profile_Selfintroduction_CharLimitText");
        }

        public void OpenDialog(Action changeButtonAction)
        {
            // Must run before SetIntroductionTextBox, which formats the header from CharLimitText.
            InitConstForLocalization();

            SetIntroductionTextBox();
            SetChangeButton(changeButtonAction);
            // The cancel callback is always null here, so cancelling only closes the dialog.
            SetCancelButton(null);

            OpenDialog(null, null, false);
        }

        /// <summary>
        /// 自己紹介テキストボックスの設定
        /// </summary>
        private void SetIntroductionTextBox()
        {
            isIntroductionPermit_ = false;

            //テキストの反映
            var introductionStr = Data.DataManager.PlayerData.Comment;
            // A blank or whitespace-only stored comment is shown as an empty box rather than as
            // spaces.
            if (StringUtility.IsNullOrWhiteSpace(introductionStr)) { introductionStr = string.Empty; }
            textBox_.Input_.value = introductionStr;
            textBox_.HeaderLabel_.text = string.Format(CharLimitText, IntroductionOverLimitNum);
        }

        /// <summary>
        /// 自己紹介テキストボックスに入力した時に処理
        /// </summary>
        private void IntroductionTextBoxDelegateMethod()
        {
            //空白チェック
            if (StringUtility.IsNullOrWhiteSpace(textBox_.Input_.value))
            {
                // Whitespace-only text is rejected but keeps the normal header; only over-length
                // text gets the colour prefix.
                isIntroductionPermit_ = false;
                textBox_.HeaderLabel_.text = string.Format(CharLimitText, IntroductionOverLimitNum);
                SetChangeButton();
                return;
            }
            //文字の長さチェック
            if (textBox_.Input_.value.Length > IntroductionOverLimitNum)
            {
                // Reached at 41 or more characters: the header becomes the colour prefix plus the
                // over-limit text formatted with 40, and the button is disabled.
                isIntroductionPermit_ = false;
                textBox_.HeaderLabel_.text = CharLimitOverColor + string.Format(CharLimitOverText, IntroductionOverLimitNum);
                SetChangeButton();
                return;
            }

            isIntroductionPermit_ = true;
            textBox_.HeaderLabel_.text = string.Format(CharLimitText, IntroductionOverLimitNum);
            SetChangeButton();
        }

        /// <summary>
        /// 変更ボタンの設定
        /// </summary>
        private void SetChangeButton()
        {
            SetChangeButton(changeButtonAction_);
        }
        private void SetChangeButton(Action action)
        {
            changeButtonAction_ = action;
            changeButton_.Button_.isEnabled = isAllPermit;
        }

        /// <summary>
        /// キャンセルボタンの設定
        /// </summary>
        private void SetCancelButton(Action action)
        {
            cancelButtonAction_ = action;
        }

        /// <summary>
        /// 変更ボタンが押されたときの処理
        /// </summary>
        private void ChangeButtonDelegateMethod()
        {
            // Re-validates the current text, because it may have been edited after the last
            // submit; invalid text returns here without sending a request.
            IntroductionTextBoxDelegateMethod();
            if (!isAllPermit) { return; }
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

            var param = new RequestProfileSetcomment();            
            param.Comment = textBox_.Input_.value;            
            // When the Ngword flag is set in the callback, this code neither notifies nor closes,
            // so the dialog stays open for another edit.
            Singleton<ApiManager>.Instance.ProfileSetcomment(param, () =>
            {
                //NGワードが含まれた通知を受けた場合はNGメッセージの表示
                if (!DataManager.PlayerData.Ngword)
                {
                    CommonUIManager.Instance_.CommonNotification_.SendNotification(Localization.Get("Common_Notification_ChangeIntroduce"),
                                                                               Notifier.NotifyIconType.Info, GameManager.Displays.None);
                    CloseDialog(changeButtonAction_);
                }
            });
        }

        /// <summary>
        /// キャンセルボタンが押されたときの処理
        /// </summary>
        private void CancelButtonDelegateMethod()
        {
            CloseDialog(cancelButtonAction_, null, true);
        }

        public override void CloseDialog(Action complete = null, Action beforeHide = null, bool isPlayCloseSe = false)
        {
            // The flag reset runs inside the completion passed to base.CloseDialog, before the
            // caller's callback.
            base.CloseDialog(() =>
            {
                //閉じる時にすべてを初期化する
                isAllPermit = false;

                if (complete != null) { complete(); }
            }, beforeHide, isPlayCloseSe);
        }

        /// <summary>
        /// ハードウェアボタンで戻る
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            // The hardware back button behaves like the cancel button, including the close sound.
            CancelButtonDelegateMethod();
        }
    }
}
