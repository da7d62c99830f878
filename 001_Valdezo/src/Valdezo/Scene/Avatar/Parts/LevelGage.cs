/*
 * LevelGage draws a difficulty gauge by activating the first N sprites of levelSpriteList and
 * deactivating the rest. The DifficultyLevel setter redraws only when the value changes, so a
 * first SetUp with a value equal to the serialized one does not redraw. Reflesh redraws
 * unconditionally. SetFocusColor tints every sprite white or gray.
 */
using UnityEngine;

namespace Valdezo.Scene.Avatar.Parts
{
    /// @class LevelGage
    /// @brief 難易度レベルゲージ
    public class LevelGage : MonoBehaviour
    {
        #region SerializeField

        /// @brief レベルゲージスプライトリスト 
        [SerializeField] UISprite[] levelSpriteList;

        /// @brief 難易度レベル
        [SerializeField] int difficultyLevel;

        #endregion

        #region MemberVariable 
        /// @brief 難易度レベルの読み込みおよび書き換え
        public int DifficultyLevel
        {
            get
            {
                return difficultyLevel;
            }
            set
            {
                // Equal values skip the redraw, so sprites keep whatever state they had.
                if (difficultyLevel != value)
                {
                    difficultyLevel = value;
                    ChangeDifficultyLevel(difficultyLevel);
                }
            }
        }

        #endregion

        #region PrivateMethod
        /// @brief 再描画
        private void Reflesh()
        {
            ChangeDifficultyLevel(difficultyLevel);
        }

        #endregion

        #region PublicMethod
        public void SetUp(int difficultyLevel)
        {
            // Goes through the property and inherits its change check.
            DifficultyLevel = difficultyLevel;
        }
        
        /// @brief レベルゲージスプライトの表示オンオフ切り替え
        /// @param isVisible 表示オンオフフラグ、表示するならばtrue
        private void SetVisibleAllLevelSpriteList(bool isVisible)
        {
            // Toggles every sprite at once, ignoring the difficulty.
            foreach(var obj in levelSpriteList)
            {
                obj.gameObject.SetActive(isVisible);
            }
        }

        /// @brief 難易度に応じたレベルゲージスプライトの表示切り替え
        /// @param difficulty 難易度レベル
        private void ChangeDifficultyLevel(int difficulty) 
        {
            // With 5 sprites and difficulty 3, indices 0 to 2 are shown and 3 to 4 hidden. Zero or
            // negative hides all; more than the array length shows all.
            for (int i = 0; i < levelSpriteList.Length; i++) 
            {
                if(i < difficulty)
                {
                    levelSpriteList[i].cachedGameObject.SetActive(true);
                }
                else
                {
                    levelSpriteList[i].cachedGameObject.SetActive(false);
                }
            }
        }

        /// @brief レベルゲージスプライトのフォーカス色切り替え
        /// @param isFocus フォーカス状態であるならばtrue
        public void SetFocusColor(bool isFocus)
        {
            // Recolours every sprite, including hidden ones, so they show the right tint once
            // activated.
            foreach (var obj in levelSpriteList)
            {
                if (isFocus)
                {
                    obj.color = Color.white;
                }
                else
                {
                    obj.color = Color.gray;
                }
            }
        }

        #endregion
    }
}
