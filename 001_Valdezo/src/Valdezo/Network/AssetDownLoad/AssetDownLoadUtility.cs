/*
 * Helpers shared by the asset download code, all working on global state in DataManager.
 * UpdateHash writes a downloaded hash into the caller's lookup dictionary and, for unknown files,
 * into the stored download list, then optionally persists that list.
 * CreateMasterHashDictionaryForm builds the master lookup those updates write into.
 * GetAssetDirectoryPath gives the per-type folder under the persistent data path,
 * IsOptionalDownload reads a timing array, and CheckBannerImage queues missing banner images on a
 * download coroutine.
 */
using Valdezo.Data;
using Valdezo.Utility;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace Valdezo.Network.AssetDownLoad
{
    /// <summary>
    /// アセットダウンロード用ユーティリティ.
    /// </summary>
    public static class AssetDownLoadUtility
    {
        /// <summary>
        /// DL用のハッシュ情報をアップデート.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="downloadHashFile"></param>
        /// <param name="saveFlag"></param>
        /// <param name="targetOtherDictionary"></param>
        /// <param name="targetMasterDictionary"></param>
        public static void UpdateHash( DownloadType type, DlHash downloadHashFile, bool saveFlag, Dictionary<string, DlHash> targetOtherDictionary, Dictionary<string, MasterDataHash> targetMasterDictionary)
        {
            #region 更新
            // A master file missing from the dictionary, one the server added after the list was
            // stored, is added to the stored list as well, so the master parse reads it.
            if (type == DownloadType.Master)
            {
                // Only the dictionary for the given type is read: for Master the other dictionary
                // is never touched and may be null, and the reverse holds for every other type.
                if (targetMasterDictionary.ContainsKey(downloadHashFile.FileName))
                {
                    // MasterDataHash is a reference type (its property is assigned through the
                    // indexer), so this changes the same object held in DataManager.MasterDataHash
                    // when the dictionary came from CreateMasterHashDictionaryForm.
                    targetMasterDictionary[downloadHashFile.FileName].Hash = downloadHashFile.Hash;
                }
                else
                {
                    var masterHash = new MasterDataHash();
                    masterHash.FileName = downloadHashFile.FileName;
                    masterHash.Hash = downloadHashFile.Hash;
                    DataManager.DownloadList.MasterDataHash.Add(masterHash);
                    targetMasterDictionary.Add(masterHash.FileName, masterHash);
                }
            }
            else
            {
                if (targetOtherDictionary.ContainsKey(downloadHashFile.FileName))
                {
                    targetOtherDictionary[downloadHashFile.FileName].Hash = downloadHashFile.Hash;
                }
                else
                {
                    //現在ない場合は新規作成
                    AssetDownLoadUtility.addNewDlHashElement(type, downloadHashFile);
                    // For Music, Story and Asset the same DlHash instance now sits in both the
                    // stored list and the dictionary, so later in-place hash updates reach both.
                    targetOtherDictionary.Add(downloadHashFile.FileName, downloadHashFile);
                }
            }
            #endregion

            #region 更新時にUserPreferenceにファイルのセーブが必要な場合はセーブする
            if (saveFlag)
            {
                // Saves the whole DataManager.DownloadList, not just this entry, so every call
                // with saveFlag true writes everything.
                UserPreferenceUtility.DownloadListSave(DataManager.DownloadList);
            }
            #endregion
        }
        /// <summary>
        /// Appends a new entry to the stored list for its type: Music to ScoreList, Story to
        /// ScriptList, Asset to AndroidList; only these three reach a list held by
        /// DataManager.DownloadList.
        /// </summary>
        private static void addNewDlHashElement( DownloadType type, DlHash downloadHashFile)
        {
            List<DlHash> targetList = new List<DlHash>();
            
            switch (type)
            {
                case DownloadType.Music:
                targetList = DataManager.DownloadList.MusicData.ScoreList;
                break;
                case DownloadType.Story:
                targetList = DataManager.DownloadList.StoryData.ScriptList;
                break;
                case DownloadType.Asset:
                targetList = DataManager.DownloadList.AssetData.AndroidList;
                break;
            }

            targetList.Add(downloadHashFile);
        }

        /// <summary>
        /// マスターデータのハッシュ値辞書を初期化.
        /// </summary>
        public static Dictionary<string, MasterDataHash> CreateMasterHashDictionaryForm()
        {
            // Keys are FileName, so a duplicate or null FileName in DataManager.MasterDataHash
            // makes ToDictionary throw. Values are the list's own objects, not copies.
            Dictionary<string, MasterDataHash> emptyDictionary = DataManager.MasterDataHash.ToDictionary(x => x.FileName, x => x);
            return emptyDictionary;
        }

        /// <summary>
        /// アセットのディレクトリパスを取得する.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetAssetDirectoryPath( DownloadType type) 
        {
			// Types outside the switch get the bare persistent path; the folder names must match
			// BaseDownLoadCustomeCoroutine's static save paths and setDirectoryPath.
			string path = FileUtility.GetPersistentDataPath();
			switch (type)
			{
				case DownloadType.Music:
					path += "/snd";
					break;
				case DownloadType.Master:
					path += "/mst";
					break;
				case DownloadType.Story:
					path += "/str";
					break;
				case DownloadType.Asset:
					path += "/ast";
					break;
				case DownloadType.Banner:
					path += "/bnr";
					break;
			}
			return path;
		}


        /// <summary>
        /// オプションでのDLかどうかを確認する.
        /// </summary>
        /// <param name="downloadTimings"></param>
        /// <returns></returns>
        public static bool IsOptionalDownload(string[] downloadTimings)
        {
            if (null != downloadTimings)
            {
                if (downloadTimings.Length > 0)
                {
                    // Only the first element decides: {"4"} gives true, {"2","4"} gives false, and
                    // a null or empty array gives false.
                    if (downloadTimings[0] != "3" && downloadTimings[0] != "2" && downloadTimings[0] != "1")//強制or起動後ok
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// ロード済みのバナー画像が存在するかどうかを再チェックする.
        /// </summary>
        /// <param name="targetCoroutine"></param>
        public static void CheckBannerImage(StartDownLoadCustomeCoroutine targetCoroutine)
        {
            List<BannerInfo> bannerList = DataManager.ResponseHomeGethomeinfo.BannerList;
            if (null != bannerList)
            {
                foreach (BannerInfo bannerInfo in bannerList)
                {
                    // Banners without a Link are never checked, even when their image file is
                    // absent.
                    if (!string.IsNullOrEmpty(bannerInfo.Link))
                    {
                        // ImagePath follows "/bnr" with no separator, so it must carry its own
                        // leading slash: "/a.png" gives <root>/bnr/a.png.
                        string imagePath = FileUtility.GetPersistentDataPath() + "/bnr" + bannerInfo.ImagePath;
                        if (!FileUtility.IsFileExists(imagePath))
                        {
                            targetCoroutine.AddToManageDictionaries(bannerInfo.ImagePath, DownloadType.Banner, null);
                        }
                    }
                }
            }
        }
    }
}
