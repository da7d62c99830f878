/*
 * A menu cell with a fixed 700 by 100 size that, when tapped, plays the Ok sound effect and fades
 * through black to the FormUnitTop display.
 */
using UnityEngine;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.HomeDialog;


namespace Valdezo.Scene.ScrollView
{
	public class MenuFormUnitCell : ValdezoActionCellBase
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
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.FormUnitTop, Color.black, true, null);
        }
	}
}
