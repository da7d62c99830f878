using UnityEngine;

namespace Valdezo.Scene.Home.Girls
{
    /// <summary>
    /// LessonBaseGirlIcon
    /// </summary>
    public class LessonBaseGirlIcon : MonoBehaviour
    {
        /// <summary> GirlSprite </summary> 
        [SerializeField]
        private UISprite girlSprite_;

        /// <summary> FrameSprite </summary>
        [SerializeField]
        private UISprite frameSprite_;

        /// <summary> StarSprite </summary>
        [SerializeField]
        private UISprite starSprite_;

        /// <summary> RaritySprite </summary>
        [SerializeField]
        private UISprite raritySprite_;

        /// <summary> UnitSprite </summary>
        [SerializeField]
        private UISprite unitSprite_;

        /// <summary> Girl Sprite </summary>
        public UISprite GirlSprite_
        {
            // These properties expose the serialized icon parts, read-only, so training screens
            // can set their sprites.
            get
            {
                return this.girlSprite_;
            }
        }

        /// <summary> Frame Sprite </summary>
        public UISprite FrameSprite_
        {
            get
            {
                return this.frameSprite_;
            }
        }

        /// <summary> Star Sprite </summary>
        public UISprite StarSprite_
        {
            get
            {
                return this.starSprite_;
            }
        }

        /// <summary> Rarity Sprite </summary>
        public UISprite RaritySprite_
        {
            get
            {
                return this.raritySprite_;
            }
        }

        /// <summary> Unit Sprite </summary>
        public UISprite UnitSprite_
        {
            get
            {
                return this.unitSprite_;
            }
        }
    }
}
