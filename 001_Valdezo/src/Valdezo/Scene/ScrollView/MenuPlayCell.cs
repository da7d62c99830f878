/*
 * A fixed 700 by 100 menu cell whose tap plays the Ok sound, sets isLessonTimeMusic on GameManager
 * and fades through black to the MusicSelectRotate display.
 */
using UnityEngine;

using Valdezo.Scene.HomeDialog;


namespace Valdezo.Scene.ScrollView
{
	public class MenuPlayCell : ValdezoActionCellBase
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

            // The flag is set before the transition call, so it is already true when the
            // transition starts.
            GameManager.Instance_.isLessonTimeMusic = true;
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MusicSelectRotate, Color.black, true, null);
        }
	}
}
