/*
 * Shows a music jacket image through the UITextureCacher on the same object, looked up on first
 * use and then kept, and greys the image when it is not in focus.
 */
using UnityEngine;
using Valdezo.Common;

namespace Valdezo.Scene.Avatar.Parts
{
    /// @class JacketIcon
    /// @brief 楽曲ジャケットアイコンUIクラス
    [RequireComponent(typeof(UITextureCacher))]
    public sealed class JacketIcon : MonoBehaviour
    {
        /// @brief マイテクスチャ
        UITextureCacher myTexture;

        UITextureCacher MyTexture
        {
            get
            {
                if (myTexture == null)
                {
                    myTexture = GetComponent<UITextureCacher>();
                }
                return myTexture;
            }
        }

        /// @brief 楽曲リソースIDのジャケットを表示する（IDは3桁で0埋め）
        public void SetUp(int musicResourceId)
        {
            // The format pads to three digits: id 7 loads 007, 42 loads 042, and 1234 stays 1234.
            MyTexture.LoadTexture(string.Format("{0:000}", musicResourceId));
        }

        /// @brief フォーカス状態ならそのまま、そうでなければグレーで表示
        public void SetFocusColor(bool isFocus)
        {
            MyTexture.color = isFocus ? Color.white : Color.gray;
        }
    }
}
