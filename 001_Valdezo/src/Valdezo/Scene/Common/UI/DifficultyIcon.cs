/*
 * Builds a sprite name from a difficulty level and an icon state, then assigns it to the UISprite
 * on the same GameObject. The values come from one of two places: the inspector, where OnValidate
 * reapplies them while the editor is not playing, or the public SetUp overload, which stores both
 * values before applying them. The sprite component is fetched lazily and cached on first use.
 * Difficulty.Invalid is rejected with a logged error and produces no name.
 */
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.Common.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(UISprite))]
    public class DifficultyIcon : MonoBehaviour
    {
        /// <summary>
        /// Selects the suffix added after the difficulty part of the sprite name: NORMAL adds none,
        /// SELECT adds "_select" and LOCK adds "_lock".
        /// </summary>
        public enum DifficultyIconType
        {
            NORMAL,
            SELECT,
            LOCK
        }

        #region SerializeField

        [SerializeField]
        private DifficultyIconType iconType;

        #endregion SerializeField

        #region MemberField

        private UISprite mySprite;

        /// <summary>
        /// Defaults to Easy, so a freshly added component already names a sprite; both Valid and
        /// SetImage refuse Invalid.
        /// </summary>
        [SerializeField]
        private Difficulty difficulty = Difficulty.Easy;

        #endregion MemberField

        #region PublicProperty

        private UISprite MySprite
        {
            get
            {
                // Caches the component on first access; RequireComponent keeps a UISprite on this
                // GameObject for GetComponent to find.
                if (mySprite == null)
                {
                    mySprite = GetComponent<UISprite>();
                }
                return mySprite;
            }
        }

        #endregion PublicProperty

        #region PrivateMethod

        private bool Valid()
        {
            if (difficulty == Difficulty.Invalid)
            {
                Debug.Log.Error("difficultyType is Can not be permitted, Type of Difficulty.Invalid");
                return false;
            }

            return true;
        }

        #endregion PrivateMethod

        #region immation

        private void OnValidate()
        {
            // Runs only in edit mode and only while the object is active, so inspector edits
            // preview the sprite without touching it during play.
            if (!Application.isPlaying)
            {
                if (NGUITools.GetActive(this) && Valid() == true)
                {
                    SetUp();
                }
            }
        }

        #endregion immation

        #region PublicMethod

        /// <summary>
        /// 設定したUISpriteに画像を反映させます
        /// </summary>
        private void SetUp()
        {
            // Reads the stored fields, so the public overload must assign them before calling
            // this.
            SetImage(difficulty, iconType);
        }

        /// <summary>
        /// 設定したUISpriteに画像を反映させます
        /// </summary>
        /// <param name="difficulty">Difficulty.</param>
        /// <param name="iconType">Icon type.</param>
        public void SetUp(Difficulty difficulty, DifficultyIconType iconType)
        {
            this.difficulty = difficulty;
            this.iconType = iconType;
            SetUp();
        }

        /// <summary>
        /// 難易度の種類に応じて画像を選択してアタッチされたオブジェクトに反映させます
        /// </summary>
        /// <param name="difficulty">DifficultyType</param>
        private void SetImage(Difficulty difficulty, DifficultyIconType iconType)
        {
            if (difficulty == Difficulty.Invalid)
            {
                Debug.Log.Error("difficulty type is Invalid.");
                return;
            }

            // The name is prefix, then difficulty, then an optional state. For example, Hard with
            // LOCK gives "MusicSelect_DifficultyHard_lock" and Easy with NORMAL gives
            // "MusicSelect_DifficultyEasy". A difficulty outside the four branches keeps only the
            // prefix before the state suffix.
            string spriteName = "MusicSelect_Difficulty";
            if (difficulty == Difficulty.Easy)
            {
                spriteName = spriteName + "Easy";
            }
            else if (difficulty == Difficulty.Normal)
            {
                spriteName = spriteName + "Normal";
            }
            else if (difficulty == Difficulty.Hard)
            {
                spriteName = spriteName + "Hard";
            }
            else if (difficulty == Difficulty.Expert)
            {
                spriteName = spriteName + "Expert";
            }
            if (iconType == DifficultyIconType.LOCK)
            {
                spriteName = spriteName + "_lock";
            }
            else if (iconType == DifficultyIconType.SELECT)
            {
                spriteName = spriteName + "_select";
            }
            MySprite.spriteName = spriteName;
        }

        #endregion PublicMethod
    }
}
