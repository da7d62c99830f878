/*
 * Builds the general asset dl_list URL on AssetsServer: the name "dba" followed directly by
 * suffix, inside "assets", with the D[2] segment unless isAppleCheck is set.
 */
using Valdezo.Data;
using Valdezo.Utility;
using System;
using System.Linq;
using UnityEngine;


namespace Valdezo.Network.AssetDownLoad.AssetUrlStringBuilder
{
    /// <summary>
    /// アセット用のdl_list用URL作成クラス.
    /// </summary>
    public class MiscDlListUrlStringBuilder : AbstractDlListUrlStringBuilder
    {
        public MiscDlListUrlStringBuilder()
        {
        }

        public override string CreateDlListUrlString(string suffix, bool isAppleCheck)
        {
            stringBuilder_.Length = 0;

            stringBuilder_.Append(DataManager.UserPreference.AssetsServer);
            if (isAppleCheck)
            {
                stringBuilder_.Append("/assets");
                stringBuilder_.Append("/dba");
                // suffix is appended with no separator, so the "a" that
                // DlListDownLoadCustomeCoroutine passes makes the name "/dbaa".
                stringBuilder_.Append(suffix);

                #region キャッシュ防止
                stringBuilder_.Append(CacheClearSuffix_);
                stringBuilder_.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }
            else
            {
                stringBuilder_.Append("/");
                stringBuilder_.Append(DataManager.StatusServer.D[2]);
                stringBuilder_.Append("/assets");
                // Otherwise: AssetsServer/<D[2]>/assets/dba<suffix>?x=<time>. The "/dba" text
                // makes DlListDownLoadCustomeCoroutine call AssetParse with true.
                stringBuilder_.Append("/dba");
                stringBuilder_.Append(suffix);

                #region キャッシュ防止
                stringBuilder_.Append(CacheClearSuffix_);
                stringBuilder_.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }

            return stringBuilder_.ToString();
        }
    }
}
