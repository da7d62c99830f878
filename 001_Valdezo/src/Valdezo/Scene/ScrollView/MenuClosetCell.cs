/*
 * A fixed 700 by 100 menu cell; a tap plays the OK sound effect and then fades through black to
 * the CostumeTop display.
 */
using UnityEngine;
using Valdezo.Scene;
using Valdezo.Scene.Avatar;

namespace Valdezo.Scene.ScrollView
{
    public class MenuClosetCell : ValdezoActionCellBase
    {
        public override Vector2 Size_
        {
            get { return new Vector2(700f, 100f); }
        }

        public override void NormalTapAction()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.CostumeTop, Color.black, true);
        }
    }
}
