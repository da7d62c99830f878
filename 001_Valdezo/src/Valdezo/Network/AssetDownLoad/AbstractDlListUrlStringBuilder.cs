/*
 * Base for the per-type builders of dl_list URLs; each subclass overwrites the shared
 * stringBuilder_ on every CreateDlListUrlString call and returns a new string built from it.
 */
using Valdezo.Utility;
using System.Text;
using UnityEngine;


namespace Valdezo.Network.AssetDownLoad
{
    /// <summary>
    /// dl_list用のURL作成 基底クラス.
    /// </summary>
    public abstract class AbstractDlListUrlStringBuilder
    {
        /// <summary>キャッシュさせないためのGETパラメーター.</summary>
        protected static readonly string CacheClearSuffix_ = "?x=";

        /// <summary>文字列を結合するSystem.Text.StringBuilderのインスタンス.</summary>
        protected StringBuilder stringBuilder_ = new StringBuilder();


        /// <summary>
        /// StringBuilderの文字列をクリアして、内部バッファのキャパシティもリセットする.
        /// </summary>
        public void ClearStringBuilder()
        {
            // Clearing Length first lets Capacity be set to zero, which StringBuilder would reject
            // while any text remains.
            stringBuilder_.Length = 0;    // 文字列長
            stringBuilder_.Capacity = 0;  // キャパシティ
        }

        /// <summary>
        /// dl_listのURLを作成する.
        /// </summary>
        /// <param name="suffix"></param>
        /// <param name="isAppleCheck"></param>
        /// <returns></returns>
        public abstract string CreateDlListUrlString(string suffix, bool isAppleCheck);

    }
}
