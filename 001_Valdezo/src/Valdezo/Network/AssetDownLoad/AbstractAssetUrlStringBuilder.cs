/*
 * Base for the per-type builders that turn a file name into a download URL. Each subclass rebuilds
 * its text in the shared stringBuilder_ on every CreateAssetUrlString call and returns a new
 * string, so earlier results stay valid. ChangeAssetTypeToString supplies the folder word that
 * several of those URLs embed.
 */
using Valdezo.Utility;
using System.Text;
using UnityEngine;


namespace Valdezo.Network.AssetDownLoad
{
    /// <summary>
    /// アセットURL作成 基底クラス.
    /// </summary>
    public abstract class AbstractAssetUrlStringBuilder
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
            // Length must drop to zero before Capacity is set, because StringBuilder rejects a
            // capacity below the current length; swapping the two lines would throw whenever text
            // is held.
            stringBuilder_.Length = 0;    // 文字列長
            stringBuilder_.Capacity = 0;  // キャパシティ
        }

        /// <summary>
        /// アセット種別をStringに変換する.
        /// </summary>
        /// <param name="assetType"></param>
        /// <returns></returns>
        public string ChangeAssetTypeToString(DownloadType assetType)
        {
            if (assetType == DownloadType.Music)
            {
                return "music";
            }
            else if (assetType == DownloadType.Master)
            {
                return "master";
            }
            else if (assetType == DownloadType.Banner)
            {
                return "banner";
            }
            else if (assetType == DownloadType.Story)
            {
                return "story";
            }

            // Every other DownloadType, Asset included, falls through to "assets";
            // AssetUrlStringFactory.GetAssetType maps the same words back.
            return "assets";
        }

        /// <summary>
        /// AssetのURLを作成する.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="targetDevice"></param>
        /// <param name="isAppleCheck"></param>
        /// <returns></returns>
        public abstract string CreateAssetUrlString(string fileName, string targetDevice, bool isAppleCheck);
    }
}
