/*
 * Opens detail and support popups, each built from its prefab through DialogsManager.CreateDialog.
 * The girl detail popup first runs a GameObjectDownLoader added to this object and opens the popup
 * only in the download callback. The costume detail popup opens at once after SetUp. Both keep the
 * created dialog in a field and skip everything while that field is non-null, so a repeat request
 * does nothing until the field reads null again. The two support popups are created afresh on
 * every call.
 */
using UnityEngine;
using Valdezo.Dialog;
using System;

namespace Valdezo.Scene.CommonUI.DetailPopUp
{
    /// <summary>
    /// ダイアログの初期化を管理するクラス
    /// </summary>
    public class DetailPopupManager : MonoBehaviour
    {
        private Home.Girls.Popup.GirlsDetailPopup girlsDetailPopup;
        private Valdezo.Dialog.Costume.CostumeDetailDialog costumeDetailPopup;
        public void OpenGirlDetailPopup(PlayerCardInfo cardInfo, Action backAction = null, bool isSupportGirl = false, int needHideButtons = 0)
        {
            if (cardInfo == null)
            {
                // A null card opens nothing and adds no downloader.
                return;
            }

            if (girlsDetailPopup == null)
            {
                girlsDetailPopup = GetDialog<Home.Girls.Popup.GirlsDetailPopup>("Prefab/HomeScene/Popup/GirlsDetailPopup");
                // A new downloader component is added on each opening. The dialog exists from here
                // on, but OpenDialog and ShowDetailPopup run only in the callback passed to
                // Execute.
                var downloader = gameObject.AddComponent<GameObjectDownLoader>();
                downloader.Initialize(cardInfo.MasterCard.Card_id, true, true);
                downloader.Execute(() =>
                    {
                        girlsDetailPopup.OpenDialog(null, null, true);
                        girlsDetailPopup.ShowDetailPopup(cardInfo, backAction, isSupportGirl, needHideButtons);
                    }, Utility.DownloadShow.Full);
            }

            return;
        }

        public void OpenCostumeDetailPopup(PlayerCostumeInfo costumeInfo, Action closeCallback = null, bool isShowProtect = true)
        {
            if (costumeInfo == null)
            {
                return;
            }
            if (costumeDetailPopup == null)
            {
                costumeDetailPopup = GetDialog<Valdezo.Dialog.Costume.CostumeDetailDialog>(Valdezo.Dialog.Costume.CostumeDetailDialog.PREFAB_PATH);
                // SetUp runs before OpenDialog, and the close callback is attached after opening.
                costumeDetailPopup.SetUp(costumeInfo, isShowProtect);

                costumeDetailPopup.OpenDialog(null, null, true);
                costumeDetailPopup.OnCloseEndAction = closeCallback;

            }
            return;
        }

        public void OpenSupportGirlExplanationPopup(System.Action decidedAction)
        {
            var dialog = GetDialog<Home.Girls.Popup.SupportGirlExplanationPopup>(Home.Girls.Popup.SupportGirlExplanationPopup.PREFAB_PATH);
            dialog.OpenDialog(null, null, true);
            // Initialize runs after OpenDialog here, the reverse of the costume popup's order.
            dialog.Initialize(decidedAction);
        }

        public void OpenSupportSettingPopup(System.Collections.Generic.List<PlayerCardInfo> supportGirlIconList, string message, System.Action decidedAction, System.Action canceledAction = null)
        {
            var dialog = GetDialog<Home.Girls.Popup.SupportSettingPopup>(Home.Girls.Popup.SupportSettingPopup.PREFAB_PATH);
            dialog.OpenDialog(null, null, true);
            dialog.Initialize(supportGirlIconList, message, decidedAction, canceledAction);
        }

        private PopupType GetDialog<PopupType> (string path) where PopupType : BaseDialog
        {
            return DialogsManager.CreateDialog<PopupType>(path);
        }
    }
}
