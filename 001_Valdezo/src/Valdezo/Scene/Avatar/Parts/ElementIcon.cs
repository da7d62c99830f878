/*
 * ElementIcon shows an attribute icon by setting the sibling UISprite's spriteName to
 * "AttributeIcon_" plus a colour name. The Attribute setter redraws only when the value changes,
 * while Reflesh redraws unconditionally; OnValidate uses Reflesh so inspector edits show in the
 * editor. SetFocusColor tints the same sprite white when focused and gray otherwise. The sprite is
 * found lazily and cached on first use.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.Avatar.Parts
{
    /// @class ElementIcon
    /// @brief 属性アイコンUIクラス
    /// @memo 楽曲名ラベルの左に配置しているUIが該当
    [RequireComponent(typeof(UISprite))]
    public sealed class ElementIcon : MonoBehaviour
    {
        #region SerializeProperty

        /// @brief 要素タイプ
        [SerializeField] ValdezoAttribute attribute = ValdezoAttribute.Yellow;
        #endregion

        #region PrivateMemberVariables
        /// @brief マイスプライト
        UISprite mySprite;
        #endregion

        #region MemberVariables
        /// @brief 要素状態
        public ValdezoAttribute Attribute 
        {
            get
            {
                return attribute;
            }
            set
            {
                // Assigning the current value does nothing. Call Reflesh to force a redraw, for
                // example after the sprite was changed elsewhere.
                if (attribute != value)
                {
                    attribute = value;
                    ChangeImage(attribute);
                }
            }
        }
        /// @brief マイスプライト
        private UISprite MySprite
        {
            get
            {
                // Fetched on first use and then cached. RequireComponent guarantees a UISprite on
                // the same object.
                if(mySprite == null)
                {
                    mySprite = GetComponent<UISprite>();
                }
                return mySprite;
            }

            set
            {
                mySprite = value;
            }
        }
        #endregion

        #region CheckData
        /// @brief 妥当性を確認
        /// @return 問題がないならTrue
        private bool Valid()
        {
            // Always true, so any active object is refreshed in the editor.
            return true;
        }
        #endregion

        #region UnityMethod 
        /// @brief インスペクター上で値が変更された時に処理を行う
        /// @attention エディタ上のみで処理されます
        private void OnValidate()
        {
            if (!Application.isPlaying)
            {
                if (!NGUITools.GetActive(this)) return ;
                if (!Valid())  return ;
                // Makes inspector changes to the serialized attribute appear without entering play
                // mode.
                Reflesh();
            }
        }
        #endregion

        #region PublicMethod

        /// @brief スプライトを再設定
        public void Reflesh()
        {
            // Ignores the change check in the setter.
            ChangeImage(attribute);
        }
        #endregion

        #region PrivateMethod       
        /// @brief 属性アイコン画像の切り替え
        /// @param attribute 属性
        private void ChangeImage(ValdezoAttribute attribute)
        {
            // Blue produces "AttributeIcon_Blue". An attribute outside the five handled values
            // leaves just "AttributeIcon_".
            string spriteName = ELEMENT_ICON_NAME_BASE;
            if (attribute == ValdezoAttribute.Blue)
            {
                spriteName += ELEMENT_ICON_NAME_BLUE;
            }
            else if (attribute == ValdezoAttribute.Green)
            {
                spriteName += ELEMENT_ICON_NAME_GREEN;
            }
            else if (attribute == ValdezoAttribute.Orange)
            {
                spriteName += ELEMENT_ICON_NAME_ORANGE;
            }
            else if (attribute == ValdezoAttribute.Pink)
            {
                spriteName += ELEMENT_ICON_NAME_PINK;
            }
            else if (attribute == ValdezoAttribute.Yellow)
            {
                spriteName += ELEMENT_ICON_NAME_YELLOW;
            }

            // Assigning spriteName is what swaps the image within the sprite's atlas.
            MySprite.spriteName = spriteName;
        }
        /// @brief 要素アイコンのスプライト名
        private static readonly string ELEMENT_ICON_NAME_BASE = "AttributeIcon_";
        /// @brief 要素アイコンのスプライト名
        private const string ELEMENT_ICON_NAME_BLUE = "Blue";
        /// @brief 要素アイコンのスプライト名
        private const string ELEMENT_ICON_NAME_GREEN = "Green";
        /// @brief 要素アイコンのスプライト名
        private const string ELEMENT_ICON_NAME_ORANGE = "Orange";
        /// @brief 要素アイコンのスプライト名
        private const string ELEMENT_ICON_NAME_PINK = "Pink";
        /// @brief 要素アイコンのスプライト名
        private const string ELEMENT_ICON_NAME_YELLOW = "Yellow";
        #endregion

        #region PublicMethod        
        /// @brief エフェクトオブジェクトのフォーカス状態切り替え
        /// @param [in] isFocus フォーカス状態であるならばtrue
        public void SetFocusColor(bool isFocus)
        {
            // Focused shows the sprite at full white; unfocused dims it to gray.
            if (isFocus)
            {
                MySprite.color = Color.white;
            }
            else
            {
                MySprite.color = Color.gray;
            }
        }
        #endregion
    }
}
