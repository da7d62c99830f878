/*
 * Builds a story file URL on AssetsServer under the "story" folder, adding
 * DataManager.StatusServer.D[3] as a path segment unless isAppleCheck is set; targetDevice is
 * unused.
 */
using Valdezo.Data;
using Valdezo.Utility;
using System;
using System.Linq;
using UnityEngine;


namespace Valdezo.Network.AssetDownLoad.AssetUrlStringBuilder
{
    /// <summary>
    /// ストーリー用のアセットURL作成クラス.
    /// </summary>
    public class StoryAssetUrlStringBuilder : AbstractAssetUrlStringBuilder
    {
        public StoryAssetUrlStringBuilder()
        {
        }

        public override string CreateAssetUrlString(string fileName, string targetDevice, bool isAppleCheck)
        {
            stringBuilder_.Length = 0;

            stringBuilder_.Append(DataManager.UserPreference.AssetsServer);
            stringBuilder_.Append("/");

            if (isAppleCheck)
            {
                // Apple-check result: AssetsServer/story/fileName?x=<time>.
                stringBuilder_.Append(ChangeAssetTypeToString(DownloadType.Story));
                stringBuilder_.Append("/");

                stringBuilder_.Append(fileName);

                #region キャッシュ防止
                stringBuilder_.Append(CacheClearSuffix_);
                // The time-based value makes each request URL differ, so a cached copy is not
                // reused.
                stringBuilder_.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }
            else
            {
                // Otherwise: AssetsServer/<D[3]>/story/fileName?x=<time>; D needs at least four
                // elements or the indexer throws.
                stringBuilder_.Append(DataManager.StatusServer.D[3]);
                stringBuilder_.Append("/");
                stringBuilder_.Append(ChangeAssetTypeToString(DownloadType.Story));
                stringBuilder_.Append("/");

                stringBuilder_.Append(fileName);

                #region キャッシュ防止
                stringBuilder_.Append(CacheClearSuffix_);
                stringBuilder_.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }

            return stringBuilder_.ToString();
        }
    }
}
