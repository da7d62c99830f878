/*
 * Builds a banner image URL as the Webview base, then the file name, then the time-based query;
 * targetDevice and isAppleCheck are ignored.
 */
using Valdezo.Data;
using Valdezo.Utility;
using System;
using System.Linq;
using UnityEngine;


namespace Valdezo.Network.AssetDownLoad.AssetUrlStringBuilder
{
    /// <summary>
    /// バナー用のアセットURL作成クラス.
    /// </summary>
    public class BannerAssetUrlStringBuilder : AbstractAssetUrlStringBuilder
    {
        public BannerAssetUrlStringBuilder()
        {
        }

        public override string CreateAssetUrlString(string fileName, string targetDevice, bool isAppleCheck)
        {
            stringBuilder_.Length = 0;

            stringBuilder_.Append(DataManager.UserPreference.Webview);
            // No slash is inserted here, so either fileName starts with one or Webview ends with
            // one.
            stringBuilder_.Append(fileName);

            #region キャッシュ防止
            stringBuilder_.Append(CacheClearSuffix_);
            stringBuilder_.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
            #endregion

            return stringBuilder_.ToString();
        }
    }
}
