/*
 * A fixed 700 by 100 menu cell whose tap plays the "se_001_ok" cue by name and fades through black
 * to the TheaterList display.
 */
using UnityEngine;

using Valdezo.Scene.HomeDialog;


namespace Valdezo.Scene.ScrollView
{
	public class MenuTheatorCell : ValdezoActionCellBase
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
            MainSoundManager.Instance_.PlaySE("se_001_ok", null);
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TheaterList, Color.black, true, null);
        }
	}
}
