/*
 * Builds music URLs on AssetsServer in two shapes chosen by the file extension: ".dsc" files go to
 * the newmusic/Score folder and all others to music/<targetDevice>. Both shapes insert
 * DataManager.StatusServer.D[1] as the first path segment unless isAppleCheck is set, and both end
 * with the time-based query. The private helpers append into the builder they are given, which is
 * the shared stringBuilder_. CreateAssetUrlString therefore resets it before calling them and
 * reads it afterwards.
 */
using Valdezo.Data;
using Valdezo.Utility;
using System;
using System.Linq;
using System.Text;
using UnityEngine;


namespace Valdezo.Network.AssetDownLoad.AssetUrlStringBuilder
{
    /// <summary>
    /// 音楽用のアセットURL作成クラス.
    /// </summary>
    public class MusicAssetUrlStringBuilder : AbstractAssetUrlStringBuilder
    {
        /// <summary>
        /// Joined with ChangeAssetTypeToString(Music) it forms "/newmusic", the same folder that
        /// MusicDlListUrlStringBuilder uses.
        /// </summary>
        private readonly string NewFolderString_ = "/new";
        /// <summary>
        /// It has a slash on both sides, so the file name can follow it directly.
        /// </summary>
        private readonly string ScoreFolderString_ = "/Score/";
        
        public MusicAssetUrlStringBuilder()
        {
        }

        public override string CreateAssetUrlString(string fileName, string targetDevice, bool isAppleCheck)
        {
            stringBuilder_.Length = 0;

            stringBuilder_.Append(DataManager.UserPreference.AssetsServer);

            // EndsWith with a string argument is case-sensitive, so "a.DSC" takes the non-score
            // branch.
            if (fileName.EndsWith(".dsc")) //ファイル名がdscで終わっているかどうか
            {
                createScoreUrl(stringBuilder_, targetDevice, fileName, isAppleCheck);
            }
            else
            {
                createAcbUrl(stringBuilder_, targetDevice, fileName, isAppleCheck);
            }
            
            return stringBuilder_.ToString();
        }

        /// <summary>
        /// Appends the score path for a .dsc file; targetDevice is accepted but not used here.
        /// </summary>
        private void createScoreUrl(StringBuilder targetBuilder ,string targetDevice, string fileName, bool isAppleCheck)
        {
            if (isAppleCheck)
            {
                // Apple-check mode result: base/newmusic/Score/file.dsc?x=t, without the
                // status-server segment used by the other branch.
                targetBuilder.Append(this.NewFolderString_);
                targetBuilder.Append(ChangeAssetTypeToString(DownloadType.Music));
                targetBuilder.Append(this.ScoreFolderString_);
                targetBuilder.Append(fileName);

                #region キャッシュ防止
                targetBuilder.Append(CacheClearSuffix_);
                targetBuilder.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }
            else
            {
                targetBuilder.Append("/");
                targetBuilder.Append(DataManager.StatusServer.D[1]);
                // Otherwise: AssetsServer/<D[1]>/newmusic/Score/fileName?x=<time>; D needs at
                // least two elements.
                targetBuilder.Append(this.NewFolderString_);
                targetBuilder.Append(ChangeAssetTypeToString(DownloadType.Music));
                targetBuilder.Append(this.ScoreFolderString_);
                targetBuilder.Append(fileName);

                #region キャッシュ防止
                targetBuilder.Append(CacheClearSuffix_);
                targetBuilder.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }
        }
        /// <summary>
        /// Appends the path for any non-.dsc music file; this is the only music path that includes
        /// targetDevice.
        /// </summary>
        private void createAcbUrl(StringBuilder targetBuilder, string targetDevice, string fileName, bool isAppleCheck)
        {
            if (isAppleCheck)
            {
                targetBuilder.Append("/");
                targetBuilder.Append(ChangeAssetTypeToString(DownloadType.Music));
                targetBuilder.Append("/");

                // Apple-check result: AssetsServer/music/<targetDevice>/fileName?x=<time>.
                targetBuilder.Append(targetDevice);
                targetBuilder.Append("/");

                targetBuilder.Append(fileName);

                #region キャッシュ防止
                targetBuilder.Append(CacheClearSuffix_);
                targetBuilder.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }
            else
            {
                targetBuilder.Append("/");
                // Otherwise: AssetsServer/<D[1]>/music/<targetDevice>/fileName?x=<time>.
                targetBuilder.Append(DataManager.StatusServer.D[1]);
                targetBuilder.Append("/");

                targetBuilder.Append(ChangeAssetTypeToString(DownloadType.Music));
                targetBuilder.Append("/");

                targetBuilder.Append(targetDevice);
                targetBuilder.Append("/");

                targetBuilder.Append(fileName);

                #region キャッシュ防止
                targetBuilder.Append(CacheClearSuffix_);
                targetBuilder.Append(TimeUtility.GetDateTimeToUnixTime(DateTime.Now));
                #endregion
            }
        }
    }
}
