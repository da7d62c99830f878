/*
 * Title menu popup with four buttons that OnStart wires up. Inquiry and close are always active;
 * cache clear and device-data initialization are active only outside PreTitleScene. Each handler
 * closes this popup first and then starts its follow-up: a SupportMail, or a
 * ClearCacheConfirmation or ClearUserDataConfirmation dialog created by DialogsManager from that
 * dialog's PREFAB_PATH.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Title;
using Valdezo.Dialog.Title.ClearUserData;
using Valdezo.Scene;

/// <summary>
/// タイトルメニューポップアップ.
/// </summary>
public class TitleMenuPopup : Valdezo.Dialog.BaseDialog
{
    [SerializeField]
    private UIButton inquiryBtn;

    [SerializeField]
    private UIButton cacheClearBtn;

    [SerializeField]
    private UIButton initBtn;

    [SerializeField]
    private UIButton colseBtn;

    /// <summary>
    /// 起動メソッド.
    /// </summary>
    protected override void OnStart()
    {
        EventDelegate.Set(inquiryBtn.onClick, OnClickInquiry);
        EventDelegate.Set(colseBtn.onClick, OnClickClose);

        // ユーザー登録前はボタンをグレーにする
        if (GameManager.Instance_.CurrentScene_ == GameManager.Scenes.PreTitleScene)
        {
            // Before user registration both reset buttons are greyed out and disabled, and no
            // click handler is set on them, so they cannot open a confirmation dialog.
            cacheClearBtn.SetState(UIButtonColor.State.Disabled, true);
            cacheClearBtn.isEnabled = false;

            initBtn.SetState(UIButtonColor.State.Disabled, true);
            initBtn.isEnabled = false;
        }
        else
        {
            EventDelegate.Set(cacheClearBtn.onClick, OnClickCacheClear);
            EventDelegate.Set(initBtn.onClick, OnClickInit);
        }
    }

    /// <summary>
    /// 問い合わせボタン（押下）.
    /// </summary>
    private void OnClickInquiry()
    {
        // This popup is closed before the support mail is shown, so the two are not on screen
        // together.
        CloseDialog();
        var supportMail = new SupportMail();
        // SupportMail is shown with null for its first two arguments and a new default
        // SupportMailSettings.
        supportMail.Show(null, null, new SupportMailSettings());
    }

    /// <summary>
    /// キャッシュクリアボタン（押下）
    /// </summary>
    private void OnClickCacheClear()
    {
        CloseDialog();
        var popupDialog = DialogsManager
                .CreateDialog<ClearCacheConfirmation>(ClearCacheConfirmation.PREFAB_PATH);
        popupDialog.OpenDialog();
    }

    /// <summary>
    /// 端末データ初期化ボタン（押下）.
    /// </summary>
    private void OnClickInit()
    {
        CloseDialog();
        var popupDialog = DialogsManager
                .CreateDialog<ClearUserDataConfirmation>(ClearUserDataConfirmation.PREFAB_PATH);
        popupDialog.OpenDialog();
    }

        /// <summary>
        /// 閉じるボタン（押下）.
        /// </summary>
        private void OnClickClose()
        {
            CloseDialog();
            // The close sound is requested after CloseDialog has been called.
            MainSoundManager.Instance_.PlayStaticSE(SeConst.PopupClose);
        }
}
