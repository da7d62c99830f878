/*
 * Top screen of the other menu. When activated, it builds the list of menu rows, each a localized
 * label paired with a handler, and passes it to the row manager. The handlers open web views,
 * external addresses, information and data take-over popups or a reward window, or return to the
 * title screen. Account linking runs a chain of four API calls behind a spinner and uses
 * invalidButton to block the button handlers until the chain reports back. It then opens one of
 * three dialogs based on the result.
 */
using Valdezo.Data;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.HomeDialog.CommonUI;
using Valdezo.Scene.HomeDialog.OtherInfromation;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Dialog.DataTakeOver;
using Valdezo.Dialog.InterChange;
using Title = Valdezo.Scene.Title;
using Valdezo.Dialog;
using Valdezo.Utility;

namespace Valdezo.Scene.HomeDialog.OtherMenu
{
    public class OtherMenuTopDisplay : AbstractDialogDisplay
    {


        [SerializeField]
        private OtherMenuCellManager cellManager_;
        /// <summary>
        /// The parent manager, found on Awake; it also gives access to the HomeDialogManager for
        /// switching screens.
        /// </summary>
        private OtherMenuDisplayManager displayManager_;
        /// <summary>
        /// Set to true only in OnAccountInterChange; every On... button handler checks it and
        /// returns at once while it is true.
        /// </summary>
        private bool invalidButton;

        //---------------------------------------------------------------------

        protected override void OnAwake()
        {
            // 親のマネージャーをセット
            displayManager_ = NGUITools.FindInParents<OtherMenuDisplayManager>(gameObject);
            // If the key is already taken, RegistDisplay keeps the earlier screen and this one is
            // not registered.
            displayManager_.RegistDisplay(HomeDialogDisplay.OtherMenuTop, this);

            invalidButton = false;

            // Overwrites the hidden header default set in the base Awake, so this screen shows a
            // header with its title.
            DialogHeaderSetting_ = new DialogHeaderSetting(CommonUI.AbstractHomeDialogCommonUIController.State.Show, "その他");
        }

        public override IEnumerator OnActiveStart(SpesialProcessInTargetDisplay[] actionType)
        {
            // Creates the plugin instance if none exists yet, before the rows are built.
            if (PluginGameKit.instance == null)
            {
                PluginGameKit.CreatePlugin();
            }

            // Row order here is the on-screen order. Eight rows are always added, plus the data
            // take-over row only when the DataManager flag is false and the reward row only when
            // the login response has a non-null, non-empty CarURL, so the list has 8 to 10
            // entries.
            List<CellDataObject> cellData = new List<CellDataObject>();
            cellData.Add(new CellDataObject(Localization.Get("HomeDialog_OtherMenu_Help"), OnButtonOfHelp));
            cellData.Add(new CellDataObject(Localization.Get("HomeDialog_OtherMenu_Inquiry"), OnButtonOfInquiry));
            cellData.Add(new CellDataObject(Localization.Get("HomeDialog_OtherMenu_Information"), OnButtonOfInformation));
            cellData.Add(new CellDataObject(Localization.Get("HomeDialog_OtherMenu_OfficialSite"), OnButtonOfOfficialSite));
            cellData.Add(new CellDataObject(Localization.Get("HomeDialog_OtherMenu_OfficialTwitter"), OnButtonOfOfficialTwitter));
            cellData.Add(new CellDataObject(Localization.Get("HomeDialog_OtherMenu_Comic"), OnButtonOfComic));
            if (!DataManager.IsReview)
            {
                cellData.Add(new CellDataObject(Localization.Get("HomeDialog_OtherMenu_DataTakeOver"), OnButtonOfDataTakeOver));
            }
            cellData.Add(new CellDataObject(Localization.Get("HomeDialog_OtherMenu_AccountInterChange"), OnAccountInterChange));
            cellData.Add(new CellDataObject(Localization.Get("HomeDialog_OtherMenu_BackHome"), OnButtonOfBackHome));


            if (DataManager.ResponseHomeLogin.CarURL != null && DataManager.ResponseHomeLogin.CarURL != string.Empty)
            {
                cellData.Add(new CellDataObject(Localization.Get("HomeDialog_OtherMenu_Reward"), OnButtonOfRewaardWindow));
            }
            // Entries beyond the manager's number of cells are dropped.
            cellManager_.SetData(cellData);

            // The coroutine finishes on its first step, after all rows have been set.
            yield break;
        }

        public override IEnumerator OnActiveComplete()
        {
            yield break;
        }

        public override IEnumerator OnDeactiveStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactiveComplete()
        {
            yield break;
        }

        /////////////////////////////////////////////////////////////////////////

        public void OnButtonOfCaptureInformation()
        {
            if (invalidButton)
            {
                return;
            }

            // Opens the address stored under a localization key in the system browser.
            Application.OpenURL(Localization.Get("URL_OtherMenu_CaptureInformation"));
        }

        public void OnButtonOfOfficialSite()
        {
            if (invalidButton)
            {
                return;
            }

            Application.OpenURL(Localization.Get("URL_OtherMenu_OfficialSite"));
        }

        public void OnButtonOfOfficialTwitter()
        {
            if (invalidButton)
            {
                return;
            }

            Application.OpenURL(Localization.Get("URL_OtherMenu_OfficialTwitter"));
        }

        public void OnButtonOfSettings()
        {
            if (invalidButton)
            {
                return;
            }

            // Asks the HomeDialogManager to switch to the settings screen, passing a one-element
            // array that holds the type's default value.
            displayManager_.HomeDialogManager_.ChangeDisplay(HomeDialogDisplay.SettingsTop, new SpesialProcessInTargetDisplay[1]);
        }

        private void InputCampaignCodeDelegate()
        {
        }

        public void OnButtonOfHelp()
        {
            if (invalidButton)
            {
                return;
            }
            // The help page opens in the web view with the open sound, and the menu dialog is
            // closed afterwards.
            OpenSimpleWebview(Valdezo.Data.DataManager.UserPreference.Webview + "/help.html", true);

            CommonUIManager.Instance_.MenuDialogController_.CloseMenuDialog();
        }

        public void OnButtonOfInformation()
        {
            if (invalidButton)
            {
                return;
            }

            // Opens on top of the menu; from there the popup chains to the purchase and balance
            // popups.
            DialogsManager.CreateDialog<OtherInformationPopup>("Prefab/Dialog/Dialogs/HomeDialog/OtherInformationPopup").OpenDialog(isPlayOpenSe: true);
        }

        public void OnButtonOfBackHome()
        {
            if (invalidButton)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // Fades to the title screen over black instead of opening a dialog.
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TitleTop, Color.black);
        }

        public void OnButtonOfRewaardWindow()
        {
            if (invalidButton)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            Valdezo.Debug.Log.Debug("リワードウィンドウ表示");
            RewardWindowDialog.OpenDialog();
        }

        #region OtherMenuCell Button OnClick

        public void OnAccountInterChange()
        {
            if (invalidButton)
            {
                return;
            }

            // The lock is taken before any sound or request, so taps during the API chain are
            // ignored; each callback that ends the chain clears it again.
            invalidButton = true;
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // The spinner stays up across all four requests and is turned off in each callback
            // that ends the chain.
            CommonUIManager.Instance_.Spinner_.Active();

            // Each request starts only from the previous one's success callback: player token,
            // then login, then signature, then migration check.
            Singleton<ApiManager>.Instance.GetPlayerToken(() =>
            {
                Singleton<ApiManager>.Instance.GameCenterLogin(() =>
                {
                    Singleton<ApiManager>.Instance.ParrotSetGameCenterSignature(() =>
                    {
                        // The migration check takes three callbacks: success, an error carrying a
                        // code, and a failure without a code.
                        Singleton<ApiManager>.Instance.ParrotGameCenterMigrationCheck(
                            () =>
                            {
                                CommonUIManager.Instance_.Spinner_.Deactive();
                                invalidButton = false;
                                //　データが既に存在している時
                                var dlg = Dialog.DialogsManager.CreateDialog<RemoveAICDialog>(RemoveAICDialog.DIALOG_PREFAB_PATH);
                                dlg.OpenDialog();

                            },
                        (errorCode) =>
                            {
                                CommonUIManager.Instance_.Spinner_.Deactive();
                                invalidButton = false;

                            // Only two codes open a dialog: a different user opens the update
                            // dialog and no record opens the start dialog; any other code only
                            // clears the spinner and lock.
                            if (errorCode == "migration.userDiffer")
                            {
                                var dlg = Dialog.DialogsManager.CreateDialog<UpdateAICDialog>(UpdateAICDialog.DIALOG_PREFAB_PATH);
                                dlg.OpenDialog();
                            }
                            else if (errorCode == "migration.notFound")
                            {
                                var dlg = Dialog.DialogsManager.CreateDialog<StartAICDialog>(StartAICDialog.DIALOG_PREFAB_PATH);
                                dlg.OpenDialog();
                            }
                        },
                            () =>
                            {
                                // This failure path clears the spinner and releases the lock.
                                CommonUIManager.Instance_.Spinner_.Deactive();
                                invalidButton = false;
                            });
                    });
                },
                () =>
                {
                    // Login failure also clears the spinner and releases the lock.
                    CommonUIManager.Instance_.Spinner_.Deactive();
                    invalidButton = false;
                });
            });
        }

        public void OnButtonOfInquiry()
        {
            if (invalidButton)
            {
                return;
            }

            // The inquiry page is built like the help page, and the menu dialog closes after the
            // web view opens.
            string url = Valdezo.Data.DataManager.UserPreference.Webview + "/inquiry.html";

            OpenSimpleWebview(url, true);

            CommonUIManager.Instance_.MenuDialogController_.CloseMenuDialog();
        }

        public void OnButtonOfDataTakeOver()
        {
            if (invalidButton)
            {
                return;
            }

            // The confirmation popup's prefab path comes from the popup class itself.
            DialogsManager.CreateDialog<DataTakeOverConfirmationPopup>(DataTakeOverConfirmationPopup.PathName).OpenDialog(isPlayOpenSe: true);
        }

        public void OnButtonOfComic()
        {
            if (invalidButton)
            {
                return;
            }

            // The page path after the base address comes from localization, so it can differ per
            // language.
            OpenSimpleWebview(Valdezo.Data.DataManager.UserPreference.Webview + Localization.Get("URL_OtherMenu_Comic"), true);

            CommonUIManager.Instance_.MenuDialogController_.CloseMenuDialog();
        }

        #endregion OtherMenuCell Button OnClick


        /// <summary>
        /// Returns the dialog so a caller can keep working with it; the button handlers in this
        /// class don't use the return value.
        /// </summary>
        public Valdezo.Dialog.SimpleWebViewDialog OpenSimpleWebview(string url, bool isPlaySe = false)
        {
            var dlg = DialogsManager.CreateDialog<Valdezo.Dialog.SimpleWebViewDialog>("Prefab/Dialog/Dialogs/SimpleWebViewDialog");
            dlg.OpenDialog(url, isPlayOpenSe: isPlaySe);
            return dlg;
        }
    }
}
