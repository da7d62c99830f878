/*
 * Edits the player's last name, first name and nickname in a popup. OpenDialog loads localized
 * labels and fills each box from the stored player data. A box is marked permitted when its stored
 * value is non-blank, and then the dialog stores the change callback and opens. Each box
 * revalidates on every change, updating its own flag and header, and re-evaluates the change
 * button. The button also needs isFirst, which only an edit sets, so an unedited form cannot be
 * submitted. A press sends all three names and closes only when the player data reports no NG
 * word; closing clears every flag.
 */
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using System;
using UnityEngine;

namespace Valdezo.Dialog.Profile
{
    public class NameChangePopUp : BaseDialog
    {
        [SerializeField]
        private UISprite backGround_;
        [SerializeField]
        private UISprite title_;
        [SerializeField]
        private TextBoxObject changeLastNameTextBox_;
        [SerializeField]
        private TextBoxObject changeFirstNameTextBox_;
        [SerializeField]
        private TextBoxObject changeNickNameTextBox_;
        [SerializeField]
        private UILabel nameChangeCharacterNotes_;
        [SerializeField]
        private ButtonObject changeButton_;
        [SerializeField]
        private ButtonObject cancelButton_;

        /// <summary>
        /// One flag per box. Each is true only when its box holds non-blank text within that box's
        /// limit.
        /// </summary>
        private bool isLastNamePermit_;
        private bool isFirstNamePermit_;
        private bool isNickNamePermit_;

        /// <summary>
        /// Starts false, and any of the three change handlers sets it true. The change button
        /// therefore stays disabled until the player edits at least one box.
        /// </summary>
        private bool isFirst;

        private string LastNameStr = string.Empty;
        private string FirstNameStr = string.Empty;
        private string NickNameStr = string.Empty;
        private string NameLimitOverColorStr = string.Empty;
        private string NameLimitOverStr = string.Empty;
        private string NameLimitStr = string.Empty;

        private Action changeButtonAction_;
        private Action cancelButtonAction_;

        /// <summary>
        /// Last and first names accept up to 6 UTF-16 chars and the nickname up to 10. For example,
        /// a 7-char first name or an 11-char nickname is rejected.
        /// </summary>
        private readonly int NameOverLimitNum = 6;
        private readonly int NickNameOverLimitNum = 10;

        /// <summary>
        /// Handlers hang on onChange, so validation and the button state follow every edit rather
        /// than only a submit.
        /// </summary>
        protected override void OnAwake()
        {
            EventDelegate.Set(changeLastNameTextBox_.Input_.onChange, LastNameTextBoxDelegateMethod);
            EventDelegate.Set(changeFirstNameTextBox_.Input_.onChange, FirstNameTextBoxDelegateMethod);
            EventDelegate.Set(changeNickNameTextBox_.Input_.onChange, NickNameTextBoxDelegateMethod);
            EventDelegate.Set(changeButton_.Button_.onClick, ChangeButtonDelegateMethod);
            EventDelegate.Set(cancelButton_.Button_.onClick, CancelButtonDelegateMethod);
        }

        private void InitConstForLocalization()
        {
            LastNameStr = Localization.Get("Profile_NameChangePopup_LastName");
            FirstNameStr = Localization.Get("Profile_NameChangePopup_FistName");
            NickNameStr = Localization.Get("Profile_NameChangePopup_NickName");
            NameLimitOverColorStr = Localization.Get("Profile_NameChangePopup_CharLimitOverColor");
            NameLimitOverStr = Localization.Get("Profile_NameChangePopup_CharLimitOver");
            NameLimitStr = Localization.Get("Profile_NameChangePopup_CharLimit");
        }

        /// <summary>
        /// Enabled only when all three boxes are valid and isFirst is set. The setter writes one
        /// value to all four flags, which CloseDialog uses to reset them.
        /// </summary>
        private bool isAllPermit
        {
            get
            {
                if(isLastNamePermit_ &&
                    isFirstNamePermit_ &&
                    isNickNamePermit_ &&
                    isFirst)
                {
                    return true;
                }
                return false;
            }
            set
            {
                isLastNamePermit_ = value;
                isFirstNamePermit_ = value;
                isNickNamePermit_ = value;
                isFirst = value;
            }
        }

        public void OpenDialog(Action changeButtonAction)
        {
            // Must come before the Set*TextBox calls, which build their headers from these
            // strings.
            InitConstForLocalization();

            SetLastNameTextBox();
            SetFirstNameTextBox();
            SetNickNameTextBox();
            // Evaluated after the three boxes are filled, so the button state reflects their flags
            // and the current isFirst.
            SetChangeButton(changeButtonAction);
            SetCancelButton(null);

            OpenDialog(null, null, false);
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
        /// 名字のテキストボックスの設定
        /// </summary>
        private void SetLastNameTextBox()
        {
            // Assumed valid first. A blank stored last name flips it to false, so the player must
            // type one before the change button can enable.
            isLastNamePermit_ = true;

            //テキストの反映
            var lastNameStr = Data.DataManager.PlayerData.LastName;
            if (StringUtility.IsNullOrWhiteSpace(lastNameStr))
            {
                lastNameStr = string.Empty;
                isLastNamePermit_ = false;
            }
            changeLastNameTextBox_.Input_.value = lastNameStr;
            // The header is the field label, a space, then the limit text formatted with 6.
            changeLastNameTextBox_.HeaderLabel_.text = LastNameStr + " " + string.Format(NameLimitStr, NameOverLimitNum);



        }

        /// <summary>
        /// 名字のテキストボックスに入力した時に処理
        /// </summary>
        private void LastNameTextBoxDelegateMethod()
        {
            // Any edit to this box counts as the player's first change, whether or not the result
            // is valid.
            isFirst = true;

            //名字空白チェック
            if (StringUtility.IsNullOrWhiteSpace(changeLastNameTextBox_.Input_.value))
            {
                // Blank input fails with the normal header; only over-length input gets the colour
                // prefix.
                isLastNamePermit_ = false;
                changeLastNameTextBox_.HeaderLabel_.text = LastNameStr + " " + string.Format(NameLimitStr, NameOverLimitNum);
                SetChangeButton();
                return;
            }
            //文字の長さチェック
            if (changeLastNameTextBox_.Input_.value.Length > NameOverLimitNum)
            {
                isLastNamePermit_ = false;
                // Example: at 7 chars the header becomes label, space, colour prefix, then the
                // over-limit text formatted with 6, and the button is disabled.
                changeLastNameTextBox_.HeaderLabel_.text = LastNameStr + " " + this.NameLimitOverColorStr + string.Format(NameLimitOverStr, NameOverLimitNum);
                SetChangeButton();
            }
            else
            {
                isLastNamePermit_ = true;
                changeLastNameTextBox_.HeaderLabel_.text = LastNameStr + " " + string.Format(NameLimitStr, NameOverLimitNum);
                SetChangeButton();
            }
        }

        /// <summary>
        /// 名前のテキストボックスの設定
        /// </summary>
        private void SetFirstNameTextBox()
        {
            // Follows the same rule as the last name: permitted unless the stored first name is
            // blank.
            isFirstNamePermit_ = true;

            //テキストの反映
            var firstNameStr = Data.DataManager.PlayerData.FirstName;
            if (StringUtility.IsNullOrWhiteSpace(firstNameStr))
            {
                firstNameStr = string.Empty;
                isFirstNamePermit_ = false;
            }
            changeFirstNameTextBox_.Input_.value = firstNameStr;
            changeFirstNameTextBox_.HeaderLabel_.text = FirstNameStr + " " + string.Format(NameLimitStr, NameOverLimitNum);
        }

        /// <summary>
        /// 名前のテキストボックスに入力した時に処理
        /// </summary>
        private void FirstNameTextBoxDelegateMethod()
        {
            isFirst = true;

            //名前空白チェック
            if (StringUtility.IsNullOrWhiteSpace(changeFirstNameTextBox_.Input_.value))
            {
                isFirstNamePermit_ = false;
                changeFirstNameTextBox_.HeaderLabel_.text = FirstNameStr + " " + string.Format(NameLimitStr, NameOverLimitNum);
                SetChangeButton();
                return;
            }
            //文字の長さチェック
            if (changeFirstNameTextBox_.Input_.value.Length > NameOverLimitNum)
            {
                isFirstNamePermit_ = false;
                // An over-length first name gets the same header layout as the last name, using
                // FirstNameStr.
                changeFirstNameTextBox_.HeaderLabel_.text = FirstNameStr + " " + this.NameLimitOverColorStr + string.Format(NameLimitOverStr, NameOverLimitNum);
                SetChangeButton();
            }
            else
            {
                isFirstNamePermit_ = true;
                changeFirstNameTextBox_.HeaderLabel_.text = FirstNameStr + " " + string.Format(NameLimitStr, NameOverLimitNum);
                SetChangeButton();
            }
        }

        /// <summary>
        /// ニックネームのテキストボックスの設定
        /// </summary>
        private void SetNickNameTextBox()
        {
            // Permitted unless the stored nickname is blank, as with the two name boxes.
            isNickNamePermit_ = true;

            var changeNickName = Data.DataManager.PlayerData.NickName;
            if (StringUtility.IsNullOrWhiteSpace(changeNickName))
            {
                changeNickName = string.Empty;
                isNickNamePermit_ = false;
            }
            changeNickNameTextBox_.Input_.value = changeNickName;
            // Shares the name format strings but formats them with 10 instead of 6.
            changeNickNameTextBox_.HeaderLabel_.text = NickNameStr + " " + string.Format(NameLimitStr, NickNameOverLimitNum);
        }

        /// <summary>
        /// ニックネームのテキストボックスに入力した時に処理
        /// </summary>
        private void NickNameTextBoxDelegateMethod()
        {
            isFirst = true;

            //ニックネーム空白チェック
            if (StringUtility.IsNullOrWhiteSpace(changeNickNameTextBox_.Input_.value))
            {
                isNickNamePermit_ = false;
                changeNickNameTextBox_.HeaderLabel_.text = NickNameStr + " " + string.Format(NameLimitStr, NickNameOverLimitNum);
                SetChangeButton();
                return;
            }
            if (changeNickNameTextBox_.Input_.value.Length > NickNameOverLimitNum)
            {
                isNickNamePermit_ = false;
                // Example: at 11 chars the header shows the colour prefix and over-limit text
                // formatted with 10, and the button stays disabled until the nickname is
                // shortened.
                changeNickNameTextBox_.HeaderLabel_.text = NickNameStr + " " + this.NameLimitOverColorStr + string.Format(this.NameLimitOverStr, this.NickNameOverLimitNum);
                SetChangeButton();
            }
            else
            {
                isNickNamePermit_ = true;
                changeNickNameTextBox_.HeaderLabel_.text = NickNameStr + " " + string.Format(NameLimitStr, NickNameOverLimitNum);
                SetChangeButton();
            }
        }

        /// <summary>
        /// 変更ボタンが押されたときの処理
        /// </summary>
        private void ChangeButtonDelegateMethod()
        {
            // Does not re-validate here; it relies on the flags the change handlers keep current.
            if (!isAllPermit) { return; }
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

            var param = new RequestProfileSetname();
            param.LastName = changeLastNameTextBox_.Input_.value;
            param.FirstName = changeFirstNameTextBox_.Input_.value;
            param.NickName = changeNickNameTextBox_.Input_.value;
            // All three values are sent together even if only one changed. When the callback finds
            // Ngword set, the dialog stays open without a notification.
            Singleton<ApiManager>.Instance.ProfileSetname(param, () =>
            {
                //NGワードが含まれた通知を受けた場合はNGメッセージの表示
                if (!DataManager.PlayerData.Ngword)
                {
                    CommonUIManager.Instance_.CommonNotification_.SendNotification(Localization.Get("Common_Notification_ChangeName"),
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
            // Clearing isAllPermit also clears isFirst, so a reopened dialog again waits for an
            // edit before the change button can enable.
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
            // The hardware back button acts like the cancel button, including the close sound.
            CancelButtonDelegateMethod();
        }
    }
}
