/*
 * Base for the shop dialogs. Cancel and close both play the close sound and call CloseDialog with
 * OnCloseEndAction. Subclasses reach the shop screen through RedrawDisplay and reach a parent
 * through one stored callback.
 */
using System;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Notifier = Valdezo.Scene.CommonUI.Notifier;


namespace Valdezo.Dialog.Shop
{
	[DisallowMultipleComponent]
    public class ShopDialogBase : BaseDialog
    {
        public Action OnCloseEndAction;
        Action parent_callback;

        public void setCallback(Action callback)
        {
            parent_callback = callback;
        }

        /// <summary>
        /// Calls the stored action directly, so setCallback must be called before this.
        /// </summary>
        public void OnCallbackToParent()
        {
            parent_callback();
        }

        public void SetUp()
        {
        }

        protected virtual void RedrawDisplay()
        {
            Scene.Shop.ShopParameter.Instance_.RedrawDisplay();
        }

        //キャンセルボタン
        public virtual void OnCancelButton()
        {
            MainSoundManager.Instance_.PlaySE("se_074_popupclose");
            CloseDialog(OnCloseEndAction, null,false);
        }

        public void OnCloseButton()
        {
            MainSoundManager.Instance_.PlaySE("se_074_popupclose");
            CloseDialog(OnCloseEndAction , null , false);
        }
    }
}
