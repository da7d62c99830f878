/*
 * Detail popup that loads one fixed description texture under the key "26". It opens through the
 * base dialog, which forwards the completion callback. Closing plays the close sound and passes no
 * callback.
 */
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Utility;

namespace Valdezo.Dialog
{
    public class Full_Full_DetailPopup : BaseDialog
    {
        [SerializeField]
        private Common.UITextureCacher DescriptionTexture;


        /// <summary>
        /// ダイアログを開く
        /// </summary>
        public void OpenDialog_(System.Action complete)
        {
            int number = 26;
            DescriptionTexture.LoadTexture(number.ToString());

            OpenDialog(() =>
            {
                // complete is invoked without a null check.
                complete();
            });

        }
        public void OnCloseButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog();
         
        }

    }
}
