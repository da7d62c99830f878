/*
 * A fixed 700 by 100 menu cell whose tap first requests the shop list through ApiManager and only
 * then plays the Ok sound and fades to ShopTop.
 */
using UnityEngine;


using Valdezo.Scene.HomeDialog;



namespace Valdezo.Scene.ScrollView
{
	public class MenuShopCell : ValdezoActionCellBase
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
            // The sound and transition run only inside the ShopList callback, so nothing plays or
            // changes on screen until that call invokes it.
            ApiManager.Instance.ShopList(() =>
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.ShopTop, Color.black, true, null);
            });
        }
	}
}
