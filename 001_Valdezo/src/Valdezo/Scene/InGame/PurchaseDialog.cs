/*
 * Wraps the shop purchase popup opened from the continue dialog. It counts as open exactly when
 * its GameObject is active. OpenPurchase activates it, creates the popup on first use and opens
 * it. The popup's ParentCallBack runs the caller's callback and then deactivates this object, and
 * Update lets Escape trigger that same callback.
 */
using UnityEngine;
using Valdezo.Dialog;
using Valdezo.Dialog.Gacha;
using System;

namespace Valdezo.Scene.InGame
{
    public class PurchaseDialog : MonoBehaviour
    {
        private PurchaseListPopup purchasePopUp_;

        public PurchaseDialog() { }

        public void Initialize()
        {
            gameObject.SetActive(false);
        }

        public void OpenPurchase(Action closeCallBack)
        {
            // A second call while the dialog is open does nothing.
            if (IsOpenPurchase()) { return; }
            gameObject.SetActive(true);
            //必要になったら生成
            CreatePurchasePopUp(closeCallBack);

            purchasePopUp_.OpenDialog();
        }

        private void CreatePurchasePopUp(Action closeCallBack)
        {
            // The popup is created only once, so later opens keep the callback captured the first
            // time and ignore their own closeCallBack.
            if (purchasePopUp_ != null) { return; }

            purchasePopUp_ = DialogsManager.CreateDialog<PurchaseListPopup>(PurchaseListPopup.PREFAB_PATH, gameObject);

            purchasePopUp_.ParentCallBack = () =>
            {
                if (closeCallBack != null)
                {
                    closeCallBack();
                }

                // Deactivation comes after the callback, so IsOpenPurchase is still true while the
                // callback runs.
                gameObject.SetActive(false);
            };
        }

        public bool IsOpenPurchase()
        {
            return gameObject.activeSelf;
        }

        private void Update()
        {
            if (!IsOpenPurchase())
            {
                return;
            }
            //ダイアログ上での戻るボタン入力を有効にしてます。
            if (!Input.GetKeyDown(KeyCode.Escape))
            {
                return;
            }

            if (purchasePopUp_ == null)
            {
                return;
            }

            if (purchasePopUp_.ParentCallBack != null)
            {
                purchasePopUp_.ParentCallBack();
            }
        }
    }
}
