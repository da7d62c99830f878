/*
 * Shows a popup with one info texture. OnAwake wires the close button and loads the texture under
 * TextureKey, and the close override clears that key's cached textures before running the caller's
 * completion.
 */
using Valdezo.Common;
using UnityEngine;

namespace Valdezo.Dialog.EventScene
{
    public class EventSoulOpenPopup : BaseDialog
    {
        public const string Path = "Prefab/EventScene/SoulEventFirstPopup";

        private const string TextureKey = "EventSoulOpenPopup";

        [SerializeField]
        private UIButton closeButton_;

        [SerializeField]
        private UITextureCacher soulOpenInfoTexture_;

        /// <summary>
        /// The texture starts loading in OnAwake, before the dialog is opened.
        /// </summary>
        protected override void OnAwake()
        {
            EventDelegate.Set(closeButton_.onClick, OnPushCloseButton);
            SetUpTexture();
        }


        /// <summary>
        /// Wrapping complete clears the textures cached under TextureKey on every close, including
        /// the button's, before the caller's callback runs.
        /// </summary>
        public override void CloseDialog(System.Action complete, System.Action beforeHide, bool isPlayCloseSe = false)
        {
            base.CloseDialog(() => 
            {
                TextureCacher.ClearByKey(TextureKey);
                Utility.Utility.ExecuteAction(complete);
            }, beforeHide, isPlayCloseSe);
        }

        private void SetUpTexture()
        {
            soulOpenInfoTexture_.ContainerKey_ = TextureKey;
            soulOpenInfoTexture_.LoadTexture(((int)CommonTexturePath.Tm027).ToString());
        }
        private void OnPushCloseButton()
        {
            CloseDialog(null, null, true);
        }
    }
}
