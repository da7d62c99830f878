using System;
using Valdezo.Dialog;
using Valdezo.Dialog.Costume;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// Base of the costume screens: opens the costume dialogs.
    /// </summary>
    public abstract class CostumeDisplayBase : DisplayBase
    {
        /// <summary>
        /// Creates and opens a costume dialog; closeEndAction runs when it closes with its OK.
        /// </summary>
        protected T OpenDialog<T>(string prefabPath, Action closeEndAction = null, bool isPlayOpenSe = false) where T : CostumeDialogBase
        {
            T dialog = DialogsManager.CreateDialog<T>(prefabPath);
            dialog.OnCloseEndAction = closeEndAction;
            dialog.OpenDialog(null, null, isPlayOpenSe);
            return dialog;
        }
    }
}
