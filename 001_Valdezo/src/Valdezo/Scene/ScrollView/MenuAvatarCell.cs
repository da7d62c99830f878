/*
 * A fixed 700 by 100 menu cell; a tap plays the OK sound effect, passes string.Empty to
 * AvatarSceneManager.RefreshTargetAvatarData, then fades through black to the avatar list display.
 */
using UnityEngine;
using Valdezo.Scene;
using Valdezo.Scene.Avatar;

namespace Valdezo.Scene.ScrollView
{
    public class MenuAvatarCell : ValdezoActionCellBase
    {
        public override Vector2 Size_
        {
            get { return new Vector2(700f, 100f); }
        }

        public override void NormalTapAction()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            AvatarSceneManager.RefreshTargetAvatarData(string.Empty);
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.Avatar_List, Color.black, true);
        }
    }
}
