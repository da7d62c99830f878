/*
 * Builds the master hash-list URL on MasterDataServer; suffix is ignored, and the list name is
 * always "hash".
 */
using Valdezo.Data;
using Valdezo.Utility;
using System;
using System.Linq;
using UnityEngine;


namespace Valdezo.Network.AssetDownLoad.AssetUrlStringBuilder
{
    /// <summary>
    /// マスター用のdl_list用URL作成クラス.
    /// </summary>
    public class MasterDlListUrlStringBuilder : AbstractDlListUrlStringBuilder
    {
        public MasterDlListUrlStringBuilder()
        {
        }

        public override string CreateDlListUrlString(string suffix, bool isAppleCheck)
        {
            stringBuilder_.Length = 0;

            stringBuilder_.Append(DataManager.UserPreference.MasterDataServer);
            if (isAppleCheck)
            {
                // Apple-check result: MasterDataServer/hash?x=<time>, with no D segment.
                stringBuilder_.Append("/hash");

                #region キャッシュ防止
                stringBuilder_.Append(CacheClearSuffix_);
                stringBuilder_.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }
            else
            {
                // Otherwise: MasterDataServer/<D[0]>/master/hash?x=<time>.
                // DlListDownLoadCustomeCoroutine unpacks this response as MessagePack instead of
                // passing it to ParseResponseParameter.
                stringBuilder_.Append("/");
                stringBuilder_.Append(DataManager.StatusServer.D[0]);
                // The literal "/master" is the same word ChangeAssetTypeToString gives for Master
                // in MasterAssetUrlStringBuilder.
                stringBuilder_.Append("/master/hash");

                #region キャッシュ防止
                stringBuilder_.Append(CacheClearSuffix_);
                stringBuilder_.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }

            return stringBuilder_.ToString();
        }
    }
}
