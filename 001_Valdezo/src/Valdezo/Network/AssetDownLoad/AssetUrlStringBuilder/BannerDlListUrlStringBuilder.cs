/*
 * Builds the banner dl_list URL, always AssetsServer plus "/bnr" with no cache query; suffix and
 * isAppleCheck are ignored.
 */
using Valdezo.Data;
using Valdezo.Utility;
using System.Linq;
using UnityEngine;


namespace Valdezo.Network.AssetDownLoad.AssetUrlStringBuilder
{
    /// <summary>
    /// バナー用のdl_list用URL作成クラス.
    /// </summary>
    public class BannerDlListUrlStringBuilder : AbstractDlListUrlStringBuilder
    {
        public BannerDlListUrlStringBuilder()
        {
        }

        public override string CreateDlListUrlString(string suffix, bool isAppleCheck)
        {
            stringBuilder_.Length = 0;

            // DlListDownLoadCustomeCoroutine returns before any request for Banner, so it builds
            // this URL there but never fetches it.
            stringBuilder_.Append(DataManager.UserPreference.AssetsServer);
            stringBuilder_.Append("/bnr");

            return stringBuilder_.ToString();
        }
    }
}
