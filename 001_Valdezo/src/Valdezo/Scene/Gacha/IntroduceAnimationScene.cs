/*
 * Scene manager for the intro animation scene; besides the base wake-up, it only offers a fade to
 * the shop display.
 */
using UnityEngine;

namespace Valdezo.Scene.Gacha
{
    public class IntroduceAnimationScene : ValdezoSceneManagerBase
    {
        [SerializeField]
        private Texture2D background_;

        protected override void OnAwake()
        {
            base.OnAwake();
        }

        public void MoveToShop()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.ShopTop , Color.black);
        }
    }
}
