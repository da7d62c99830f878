/*
 * A fixed 700 by 100 menu cell whose tap plays the Ok sound effect and fades through black to the
 * GirlsTop display.
 */
using UnityEngine;

using Valdezo.Scene.HomeDialog;


namespace Valdezo.Scene.ScrollView
{
	public class MenuGirlsCell : ValdezoActionCellBase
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
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GirlsTop, Color.black, true, null);
        }
	}
}
