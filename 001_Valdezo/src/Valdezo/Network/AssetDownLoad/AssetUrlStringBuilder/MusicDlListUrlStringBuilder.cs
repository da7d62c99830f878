/*
 * Builds the music dl_list URL on AssetsServer: "dbin" followed directly by suffix inside the
 * newmusic folder, with the D[1] segment unless isAppleCheck is set.
 */
using Valdezo.Data;
using Valdezo.Utility;
using System;
using System.Linq;
using UnityEngine;


namespace Valdezo.Network.AssetDownLoad.AssetUrlStringBuilder
{
    /// <summary>
    /// 音楽用のdl_list用URL作成クラス.
    /// </summary>
    public class MusicDlListUrlStringBuilder : AbstractDlListUrlStringBuilder
    {
        public MusicDlListUrlStringBuilder()
        {
        }

        public override string CreateDlListUrlString(string suffix, bool isAppleCheck)
        {
            stringBuilder_.Length = 0;

            stringBuilder_.Append(DataManager.UserPreference.AssetsServer);
            if (isAppleCheck)
            {
                stringBuilder_.Append("/newmusic");
                stringBuilder_.Append("/dbin");
                // With suffix "a", apple-check mode yields AssetsServer/newmusic/dbina?x=<time>.
                stringBuilder_.Append(suffix);

                #region キャッシュ防止
                stringBuilder_.Append(CacheClearSuffix_);
                stringBuilder_.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }
            else
            {
                stringBuilder_.Append("/");
                // Otherwise: AssetsServer/<D[1]>/newmusic/dbin<suffix>?x=<time>. The URL has no
                // "/dba", so DlListDownLoadCustomeCoroutine calls AssetParse with false.
                stringBuilder_.Append(DataManager.StatusServer.D[1]);
                stringBuilder_.Append("/newmusic");
                stringBuilder_.Append("/dbin");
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
