/*
 * Shows a reward page in a web view inside a dialog that slides in, and closes it through one
 * close button. The static OpenDialog picks the slide-in offset, creates the dialog under the
 * current scene's panel and then calls the instance OpenDialog. The instance OpenDialog sizes the
 * web view, wires the close button and loads the page from a callback given to the base dialog.
 * Pressing close hides the view, runs the caller's close action, blanks and reloads the view, then
 * closes the dialog with the stored completion action.
 */
using System;
using Valdezo.Dialog;
using Valdezo.Scene.CommonUI;
using UnityEngine;
using Valdezo.Utility;
using Valdezo.Data;
using Valdezo.Scene;


/// <summary>
/// 報酬ウィンドウダイヤログ。
/// </summary>
public class RewardWindowDialog : BaseDialog
{
    [SerializeField]
    private UniWebView webview_ = null;

    [SerializeField]
    private UIButton closeButton_ = null;//ウインドウの閉じるボタンを設定する。

    private Action closeButtonAction_ = null;//ウインドウの閉じるボタンのアクションを設定する用デリゲート

    private Action closeCompleteAction_ = null;//ウインドウを閉じるアクションを設定する用デリゲート

    private bool isClose_ = false;//連打など二回押された場合の対策

    /// <summary>
    /// Shared by every instance and overwritten by each static OpenDialog call before the dialog is
    /// created.
    /// </summary>
    private static DialogAnimationParam DialogAnimationParam_;

    /// <summary>
    /// WEB VIEWウインドウダイヤログの場所。
    /// </summary>
    protected static readonly string WebViewDialogPath = "Prefab/Dialog/Dialogs/RewardWebViewDialog";

    /// <summary>
    /// Webviewウインドウ
    /// </summary>
    public static RewardWindowDialog OpenDialog()
    {
        // Without a current scene manager there is no panel to parent the dialog to, so callers
        // get null and must check for it.
        if (GameManager.Instance_.CurrentSceneManagerRef_ == null)
        {
            return null;
        }
       
        // The end offset uses the longer screen side: a 1080x1920 portrait screen and a 1920x1080
        // landscape screen both give 1920 * -0.05 = -96.
        if (Screen.height > Screen.width)
        {
            DialogAnimationParam_ = new DialogAnimationParam(new Vector2(-1900.0f, 0), new Vector2(Screen.height * -0.05f, 0), 1.0f, 1.0f, 1.0f, 1.0f, 0.5f, 0.0f);
        }
        else 
        {
            DialogAnimationParam_ = new DialogAnimationParam(new Vector2(-1900.0f, 0), new Vector2(Screen.width * -0.05f, 0), 1.0f, 1.0f, 1.0f, 1.0f, 0.5f, 0.0f);
        }
        RewardWindowDialog result = DialogsManager.CreateDialog<RewardWindowDialog>(WebViewDialogPath, GameManager.Instance_.CurrentSceneManagerRef_.CachedPanel_.cachedGameObject, DialogAnimationParam_);
        result.OpenDialog(DataManager.UserPreference.Information, null, null, null, true);
        return result;
    }

    /// <summary>
    /// ダイヤログ表示。
    /// </summary>
    /// <param name="openComplete">ダイヤログ表示後に実行するアクション</param>
    /// <param name="closeButtonAction">閉じるボタン押下時に実行するアクション</param>
    /// <param name="closeCompleteAction">ダイアログを閉じるアクションを実行後に実行するアクション</param>
    public void OpenDialog(String url,Action openComplete ,Action closeButtonAction,Action closeCompleteAction, bool isPlaySe = false)
    {
        transform.name = "RewardWebViewDialog";

        Valdezo.Utility.Utility.FitWebViewToScreen(webview_, 0.8f);
        SetDelegateCloseButton(closeButtonAction);
        this.closeCompleteAction_ = closeCompleteAction;
        //ダイヤログ開始
        OpenDialog(
            () => { Valdezo.Utility.Utility.ExecuteAction(openComplete); },
            () =>
            {
                // The URL is assigned and the view shown from the second callback given to the
                // base OpenDialog, after the view has been fitted and the close button wired.
                webview_.url = DataManager.ResponseHomeLogin.CarURL;
                webview_.Show();
            }, isPlaySe);
    }

    /// <summary>
    /// ダイアログを閉じる
    /// </summary>
    /// <param name="complete">ダイアログを閉じた後に実行するアクション</param>
    public void CloseDialog(Action complete, bool isdelete = false)
    {
        // The header's stone count is refreshed before the base close starts.
        CommonUIManager.Instance_.UserStatusHeader_.UpdateStone();

        //ダイヤログ終了
        base.CloseDialog(
            () => { Valdezo.Utility.Utility.ExecuteAction(complete); }, null, true);
    }

    /// <summary>
    /// 閉じるボタンのデリゲート処理。
    /// </summary>
    /// <param name="action">閉じるボタンを押した後に実行したいアクション</param>
    public void SetDelegateCloseButton(Action action)
    {
        closeButtonAction_ = action;

        // EventDelegate.Set replaces the button's existing handlers, so calling this again does
        // not stack callbacks.
        EventDelegate.Set(closeButton_.onClick, new EventDelegate.Callback(CloseButtonDelegateMetod));
    }

    /// <summary>
    /// 閉じるボタンに登録するデリゲートメソッド。
    /// </summary>
    private void CloseButtonDelegateMetod()
    {
        // isClose_ is set only after the close has started and is never cleared, so only the first
        // press on an instance does anything.
        if (!isClose_)
        {
            //子供のオブジェクトを非表示
            if (webview_ != null)
            {
                webview_.gameObject.SetActive(false);
                webview_.Hide();
            }

            //閉じるボタンを押した後に実行したいアクション
            Valdezo.Utility.Utility.ExecuteAction(closeButtonAction_);
            onCloseWebView();

            //ウインドウを閉じる
            CloseDialog(closeCompleteAction_);

            isClose_ = true;
        }
    }

    /// <summary>
    /// WEBVIEW閉じたタイミングにURLを空にして、再ロード、CMS側で削除したバナーの影響を受けない用
    /// </summary>
    private void onCloseWebView()
    {
        if (webview_ != null)
        {
            webview_.url = string.Empty;
            webview_.Load();
        }
    }
}
