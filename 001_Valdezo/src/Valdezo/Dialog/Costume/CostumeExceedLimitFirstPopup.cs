/*
 * Shows the first popup of the costume limit-exceed flow. SetUp stores the decide and cancel
 * callbacks, keeps the animated content hidden and loads three textures, and StartPopUpAnimation
 * later reveals that content. Deciding closes the dialog with the decide callback and requests a
 * fade transition to the limit-exceed base-select display. Cancelling, including by the hardware
 * back button, closes with the cancel callback.
 */
using UnityEngine;
using System;
using Valdezo.Common;
using Valdezo.Data;

namespace Valdezo.Dialog.Costume
{
	public class CostumeExceedLimitFirstPopup : BaseDialog
    {
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Costume/CostumeExceedLimitFirstPopup";

        [SerializeField]
        private Animator popupAnimation_;
        [SerializeField]
        private UITextureCacher puchiGirlTexture_;
        [SerializeField]
        private UITextureCacher messageTexture_;
        [SerializeField]
        private UITextureCacher explanationTexture_;

        private Action DecidedAction_;
        private Action CanceledAction_;

        public void SetUp(Action decidedAction = null, Action canceledAction = null)
        {
            DecidedAction_ = decidedAction;
            CanceledAction_ = canceledAction;

            // The animator's object stays inactive, so the popup content stays hidden until
            // StartPopUpAnimation activates it.
            popupAnimation_.gameObject.SetActive(false);

            // All three cachers load the same texture key, which is the string form of this
            // number.
            int explimitPopupTexNum = 24;
            puchiGirlTexture_.LoadTexture(explimitPopupTexNum.ToString());
            messageTexture_.LoadTexture(explimitPopupTexNum.ToString());
            explanationTexture_.LoadTexture(explimitPopupTexNum.ToString());
        }

        public void StartPopUpAnimation()
        {
            popupAnimation_.gameObject.SetActive(true);
        }

        public override void TouchBackButtonOnHard()
        {
            OnCancelButton();
        }

        public void OnDecisionButton()
        {
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CloseDialog(DecidedAction_);
            
            // The fade transition is requested right after CloseDialog is called with the decide
            // callback.
            Scene.GameManager.Instance_.FadeTransitionDisplay(Scene.GameManager.Displays.CostumeExceedLimitBaseSelect);
        }

        public void OnCancelButton()
        {
			CloseDialog(CanceledAction_, null, true);
        }
    }
}
