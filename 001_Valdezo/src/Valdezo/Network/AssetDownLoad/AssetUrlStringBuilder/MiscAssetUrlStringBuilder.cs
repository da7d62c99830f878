/*
 * Builds the URL of a general asset file on AssetsServer under the "assets" folder, adding
 * DataManager.StatusServer.D[2] as a path segment unless isAppleCheck is set; targetDevice is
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
    /// アセット用のアセットURL作成クラス.
    /// </summary>
    public class MiscAssetUrlStringBuilder : AbstractAssetUrlStringBuilder
    {
        public MiscAssetUrlStringBuilder()
        {
        }

        public override string CreateAssetUrlString(string fileName, string targetDevice, bool isAppleCheck)
        {
            stringBuilder_.Length = 0;

            stringBuilder_.Append(DataManager.UserPreference.AssetsServer);
            stringBuilder_.Append("/");

            if (isAppleCheck)
            {
                // ChangeAssetTypeToString has no Asset case, and its fallback yields "assets",
                // giving AssetsServer/assets/fileName?x=<time>.
                stringBuilder_.Append(ChangeAssetTypeToString(DownloadType.Asset));
                stringBuilder_.Append("/");

                stringBuilder_.Append(fileName);

                #region キャッシュ防止
                stringBuilder_.Append(CacheClearSuffix_);
                // Same time-based query as the other builders, so each request URL differs from
                // earlier ones.
                stringBuilder_.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }
            else
            {
                // Otherwise: AssetsServer/<D[2]>/assets/fileName?x=<time>; D needs at least three
                // elements.
                stringBuilder_.Append(DataManager.StatusServer.D[2]);
                stringBuilder_.Append("/");
                stringBuilder_.Append(ChangeAssetTypeToString(DownloadType.Asset));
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
