/*
 * Builds the URL of one master data file on MasterDataServer, adding DataManager.StatusServer.D[0]
 * as a path segment unless isAppleCheck is set; targetDevice is unused.
 */
using Valdezo.Data;
using Valdezo.Utility;
using System;
using System.Linq;
using UnityEngine;


namespace Valdezo.Network.AssetDownLoad.AssetUrlStringBuilder
{
    /// <summary>
    /// マスター用のアセットURL作成クラス.
    /// </summary>
    public class MasterAssetUrlStringBuilder : AbstractAssetUrlStringBuilder
    {
        public MasterAssetUrlStringBuilder()
        {
        }

        public override string CreateAssetUrlString(string fileName, string targetDevice, bool isAppleCheck)
        {
            stringBuilder_.Length = 0;

            stringBuilder_.Append(DataManager.UserPreference.MasterDataServer);
            stringBuilder_.Append("/");

            if (isAppleCheck)
            {
                // Apple-check result: MasterDataServer/fileName?x=<time>.
                stringBuilder_.Append(fileName);

                #region キャッシュ防止
                stringBuilder_.Append(CacheClearSuffix_);
                // The appended value changes with the current time, so repeated requests get
                // different URLs and are not served from a cache.
                stringBuilder_.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }
            else
            {
                // Otherwise: MasterDataServer/<D[0]>/master/fileName?x=<time>; D must hold at
                // least one element or the indexer throws.
                stringBuilder_.Append(DataManager.StatusServer.D[0]);
                stringBuilder_.Append("/");
                stringBuilder_.Append(ChangeAssetTypeToString(DownloadType.Master));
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
