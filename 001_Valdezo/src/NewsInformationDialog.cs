/*
 * Gates a web view dialog that shows DataManager.UserPreference.Information behind
 * PlayerData.IsAlreadyNewsInfoDialogOpen. CheckImportantNews runs the given action only while that
 * flag is false. OpenDialog sets the flag to true before building the dialog, so once a dialog has
 * opened, later checks skip the action.
 */
using System;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Utility;

public class NewsInformationDialog
{
    #region Path

    protected static readonly string WebViewDialogPath = "Prefab/Dialog/Dialogs/SimpleWebViewDialog";

    #endregion

    #region publicMethod

    public static void CheckImportantNews(Action exist)
    {
        if (IsAlsoNotOpenOnceStartUp())
        {
            Utility.ExecuteAction(exist);
            return;
        }
    }

    public static Valdezo.Dialog.SimpleWebViewDialog OpenDialog()
    {
        // Without a current scene manager there is no panel to parent the dialog to, so nothing
        // opens and the flag stays unset.
        if (GameManager.Instance_.CurrentSceneManagerRef_ == null)
        {
            return null;
        }
        UpdateValueAfterOpened();
        var dialog = Valdezo.Dialog.DialogsManager.CreateDialog<Valdezo.Dialog.SimpleWebViewDialog>(WebViewDialogPath, GameManager.Instance_.CurrentSceneManagerRef_.CachedPanel_.cachedGameObject);
        dialog.OpenDialog(DataManager.UserPreference.Information);
        return dialog;
    }

    #endregion

    #region privateMethod

    private static void UpdateValueAfterOpened()
    {
        DataManager.PlayerData.IsAlreadyNewsInfoDialogOpen = true;
    }

    private static bool IsAlsoNotOpenOnceStartUp()
    {
        return !DataManager.PlayerData.IsAlreadyNewsInfoDialogOpen;
    }

    #endregion
}
