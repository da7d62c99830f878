/*
 * Opens a completion popup for the luck stone purchase and closes it with the close sound, doing
 * nothing further on close. OpenPopup passes an open-complete callback that runs the caller's
 * action only when one was given.
 */
using Valdezo.Dialog;
using System;
using UnityEngine;

namespace Valdezo.Scene.Title
{
    public class BuyLuckStoneEndPopup : Valdezo.Dialog.BaseDialog
    {
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/BuyLuckStoneEndPopup";
        public BuyLuckStoneEndPopup()
        {
        }

        public void OpenPopup(System.Action complete = null)
        {
            OpenDialog(() => {
                // The null check lets callers omit the action; OpenDialog is always given a
                // non-null callback.
                if (complete != null)
                {
                    complete();
                }
            }, null, true);
        }

        public virtual void OnClickClose()
        {
            // CloseComplete is empty, so closing runs no follow-up beyond the base close and its
            // sound.
            CloseDialog(CloseComplete, null, true);
        }

        void CloseComplete()
        {

        }
    }
}
