using UnityEngine;
using Valdezo.Common;

namespace Valdezo.Scene.Gacha.InvitationCenter
{
    /// <summary>
    /// A girl's picture in the center girl list; a tap chooses her and runs Callback.
    /// </summary>
    public class CenterGirlImageObject : MonoBehaviour
    {
        [SerializeField]
        private UITextureCacher girlTexture_;

        [SerializeField]
        private UIButton button_;

        private int characterId_;

        /// <summary>Runs after a tap has made this girl the chosen one.</summary>
        public System.Action Callback { get; set; }

        public void DisplayGirlObject(int characterId)
        {
            characterId_ = characterId;
            girlTexture_.ContainerKey_ = ScrollViewCenterGirl.KEY_OF_CACHE;
            girlTexture_.LoadTexture(characterId.ToString());
            EventDelegate.Set(button_.onClick, OnClick);
        }

        private void OnClick()
        {
            Singleton<GachaParameter>.Instance.SelectCharacterID = characterId_;
            if (Callback != null)
            {
                Callback();
            }
        }
    }
}
