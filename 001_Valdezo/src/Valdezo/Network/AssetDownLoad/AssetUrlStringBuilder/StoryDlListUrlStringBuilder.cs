/*
 * Builds the story dl_list URL on AssetsServer: a fixed "dba" name in the story folder, with the
 * D[3] segment unless isAppleCheck is set; suffix is ignored.
 */
using Valdezo.Data;
using Valdezo.Utility;
using System;
using System.Linq;
using UnityEngine;


namespace Valdezo.Network.AssetDownLoad.AssetUrlStringBuilder
{
    /// <summary>
    /// ストーリー用のdl_list用URL作成クラス.
    /// </summary>
    public class StoryDlListUrlStringBuilder : AbstractDlListUrlStringBuilder
    {
        public StoryDlListUrlStringBuilder()
        {
        }

        public override string CreateDlListUrlString(string suffix, bool isAppleCheck)
        {
            stringBuilder_.Length = 0;

            stringBuilder_.Append(DataManager.UserPreference.AssetsServer);
            if (isAppleCheck)
            {
                stringBuilder_.Append("/story");
                // Unlike the general asset list, no suffix follows "/dba", so the name stays "dba"
                // whatever the caller passes.
                stringBuilder_.Append("/dba");

                #region キャッシュ防止
                stringBuilder_.Append(CacheClearSuffix_);
                stringBuilder_.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }
            else
            {
                stringBuilder_.Append("/");
                stringBuilder_.Append(DataManager.StatusServer.D[3]);
                stringBuilder_.Append("/story");
                // Otherwise: AssetsServer/<D[3]>/story/dba?x=<time>. Because it contains "/dba",
                // the response goes to AssetParse with true.
                stringBuilder_.Append("/dba");

                #region キャッシュ防止
                stringBuilder_.Append(CacheClearSuffix_);
                stringBuilder_.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }

            return stringBuilder_.ToString();
        }
    }
}
