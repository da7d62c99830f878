/*
 * Menu popup for legal and purchase documents. Most buttons open an in-game web view on a page
 * under the base address taken from the user preferences. The privacy button sends a fixed address
 * to the system browser. Two buttons close this popup and then open the purchase-information or
 * stone-balance popup, and both of those come back here through their own back buttons.
 */
using Valdezo.Data;
using Valdezo.Dialog;
using UnityEngine;
using Valdezo.Scene;
using Valdezo.Dialog.InterChange;
using Valdezo.Dialog.DataTakeOver;
using Valdezo.Scene.HomeDialog.OtherInfromation;

namespace Valdezo.Scene.HomeDialog.OtherInfromation
{
    public class OtherInformationPopup : Dialog.BaseDialog
    {
        public void CloseButton()
        {
            CloseDialog(isPlayCloseSe: true);
        }

        private void OpenWebView(string url)
        {
            var dlg = DialogsManager.CreateDialog<SimpleWebViewDialog>("Prefab/Dialog/Dialogs/SimpleWebViewDialog");
            // The web view opens on top, and this popup stays open underneath it.
            dlg.OpenDialog(url, isPlayOpenSe: true);
        }

        /// <summary>
        /// 利用規約ボタン押下
        /// </summary>
        public void OnUsePlicyButton()
        {
            // The page address is the base web view address with a fixed page name appended.
            OpenWebView(DataManager.UserPreference.Webview + "/rule.html");
        }

        /// <summary>
        /// プライバシーポリシーボタン押下
        /// </summary>
        public void OnPrivacyPolicyButton()
        {
            // Opens outside the app through Unity's Application.OpenURL, not in the in-game web
            // view.
            Application.OpenURL("https://www.publisher.example/privacy/");
        }

        /// <summary>
        /// 特定商取引法に基づく表記ボタン押下
        /// </summary>
        public void OnBusinessButton()
        {
            OpenWebView(DataManager.UserPreference.Webview + "/law.html");
        }

        /// <summary>
        /// 決済サービス利用規約ボタン押下
        /// </summary>
        public void OnSettlementButton()
        {
            OpenWebView(DataManager.UserPreference.Webview + "/shikin.html");
        }

        /// <summary>
        /// 有償石の取扱いボタン押下
        /// </summary>
        public void OnCurrencyButton()
        {
            OpenWebView(DataManager.UserPreference.Webview + "/stone.html");
        }

        public void OnPurchaseInformationButton()
        {
            // Purchase-month data is requested first. Its four fields are read from DataManager
            // inside the close callback, after the request has returned, and passed to the new
            // popup.
            Singleton<ApiManager>.Instance.PurchaseGetPurchaseMonth(() =>
            {
                CloseDialog(complete: () =>
                {
                    DialogsManager.CreateDialog<PurchaseInformationPopup>("Prefab/Dialog/Dialogs/HomeDialog/PurchaseInformationPopup")
                        .OpenDialog(DataManager.ResponsePurchaseGetPurchaseMonth.PurchaseRegulation,
                            DataManager.ResponsePurchaseGetPurchaseMonth.Birthday,
                            DataManager.ResponsePurchaseGetPurchaseMonth.PurchaseTotal,
                            DataManager.ResponsePurchaseGetPurchaseMonth.PurchaseThreshold);
                });
            });
        }

        /// <summary>
        /// ボタン
        /// </summary>
        public void OnOwnLuckStoneButton()
        {
            // No request is made here; BuyInformationPopup loads its own balances once it has
            // opened.
            CloseDialog(complete: () =>
            {
                DialogsManager.CreateDialog<BuyInformationPopup>("Prefab/Dialog/Dialogs/HomeDialog/BuyInformationPopup")
                        .OpenDialog(isPlayOpenSe: true);
            });
        }

        /// <summary>
        /// クレジットボタン押下
        /// </summary>
        public void OnCreditButton()
        {
            OpenWebView(DataManager.UserPreference.Webview + "/credit.html");
        }
    }
}
