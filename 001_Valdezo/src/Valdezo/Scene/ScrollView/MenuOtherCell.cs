/*
 * A fixed 700 by 100 menu cell whose tap plays the popup-open sound and opens the OtherMenuTop
 * dialog over the current screen, without a display transition.
 */
using UnityEngine;

using Valdezo.Scene.CommonUI;
using Valdezo.Scene.HomeDialog;



namespace Valdezo.Scene.ScrollView
{
	public class MenuOtherCell : ValdezoActionCellBase
	{

		public override Vector2 Size_
		{
			get
			{
				return new Vector2(700f, 100f);
			}
		}



        public override void NormalTapAction()
        {
            MainSoundManager.Instance_.PlaySE("se_012_popupopen", null);
            // The callback passed here replays the menu animation with true. The last argument
            // passes SpesialProcessInTargetDisplay.AfterTapTimingScene to the dialog controller.
            CommonUIManager.Instance_.MenuDialogController_.OpenMenuDialog(HomeDialogDisplay.OtherMenuTop,
            () =>
            {
                CommonUIManager.Instance_.Menu_.PlayMenuAnimation(true);
            }, null, SpesialProcessInTargetDisplay.AfterTapTimingScene);
        }
	}
}
