//-----------------------------------------------------------------------------
// インクルード.
//-----------------------------------------------------------------------------
using UnityEngine;

using System.Collections.Generic;
using System.Linq;

namespace Valdezo.Network.AssetDownLoad.HashParser
{
    /// <summary>
    /// Decides which asset-list entries must be downloaded, comparing the current list against the
    /// past list, the timing rules and the files on disk. It queues them as Asset, and sets
    /// isUpdatedCPK_ when a queued name ends in ".cpk".
    /// </summary>
    public class AssetHashParser : AbstractHashParser
    {
        //-----------------------------------------------------------------------------
        // メソッド.
        //-----------------------------------------------------------------------------

        public AssetHashParser()
            : base()
        {

        }

        /// <summary>
        /// The AndroidList is used for both the current and past lists.
        /// </summary>
        protected override void setDlHashList()
        {
            DownloadData nowDlList = Valdezo.Data.DataManager.AssetData;
            DownloadData pastDlList = Valdezo.Data.DataManager.DownloadList.AssetData;

            this.nowList_ = nowDlList.AndroidList;

            this.pastList_ = pastDlList.AndroidList;
        }

        /// <summary>
        /// With no past list, every entry that passes isTiming is queued, whether or not the file
        /// exists locally.
        /// </summary>
        protected override void parsePastListNotExist(StartDownLoadCustomeCoroutine targetCoroutine)
        {
            foreach (DlHash hash in this.nowList_)
            {
                if (isTiming(hash, targetCoroutine))
                {

                    targetCoroutine.AddToManageDictionaries(hash.FileName,
                        Valdezo.Utility.DownloadType.Asset, hash);

                    if (targetCoroutine.isUpdatedCPK_ == false && hash.FileName.EndsWith(".cpk"))
                    {
                        targetCoroutine.isUpdatedCPK_ = true;
                    }

                }
            }
        }

        /// <summary>
        /// The optional path checks only the names in downloadTiming_; the full path walks the
        /// whole current list.
        /// </summary>
        protected override void parseOnPastListExist(StartDownLoadCustomeCoroutine targetCoroutine)
        {
            bool isOptionalDownload = AssetDownLoadUtility.IsOptionalDownload(targetCoroutine.downloadTiming_);

            if (isOptionalDownload == false)
            {
                this.onAllAssetDonwloadParseHash(targetCoroutine);
            }
            else
            {
                this.onOptionalDownloadParseHash(targetCoroutine);
            }
        }

        /// <summary>
        /// Decision for each current entry that passes isTiming. If a past record exists with a
        /// different hash, it is queued. If the hashes match, it is queued only when the local file
        /// is missing. With no past record, it is always queued. Entries that fail isTiming are
        /// skipped.
        /// </summary>
        private void onAllAssetDonwloadParseHash(StartDownLoadCustomeCoroutine targetCoroutine)
        {
            //--------------------------------------------------------------------
            //更新するファイルを探す

            Dictionary<string, DlHash> pastDictionary = StartDownLoadCustomeCoroutine.pastAssetDictionary_;

            // pastAssetDictionary_ is static and shared, so it is built once and reused while it
            // is non-empty; ToDictionary throws if two past entries share a FileName.
            if (pastDictionary == null || pastDictionary.Count <= 0)
            {
                StartDownLoadCustomeCoroutine.pastAssetDictionary_ = this.pastList_.ToDictionary(x => x.FileName, x => x);

                pastDictionary = StartDownLoadCustomeCoroutine.pastAssetDictionary_;
            }

            int nowListLength = this.nowList_.Count;

            for (int count = 0; count < nowListLength; count++)
            {
                DlHash hash = this.nowList_[count];

                string fileName = AssetDownLoadUtility.GetAssetDirectoryPath(Valdezo.Utility.DownloadType.Asset) + "/" + hash.FileName;

                bool isExistsDownLoadTimingFile = isTiming(hash, targetCoroutine);

                bool isExists = false;
                bool isExistsPastKey = false;
				bool isAlreadyChecked = false;

				isExistsPastKey = pastDictionary.ContainsKey (hash.FileName);

                if (isExistsPastKey == true)
                {
                    // This changes the shared past record in place, copying the current Timing
                    // into it.
                    DlHash pastHash = pastDictionary[hash.FileName];

                    if (pastHash.Timing != hash.Timing)
                    {
                        pastHash.Timing = hash.Timing;
                    }

                    if (isExistsDownLoadTimingFile)
                    {
                        if (hash.Hash != pastHash.Hash)
                        {

                            targetCoroutine.AddToManageDictionaries(hash.FileName,
                                Valdezo.Utility.DownloadType.Asset, hash);

                            if (targetCoroutine.isUpdatedCPK_ == false && hash.FileName.EndsWith(".cpk"))
                            {
                                targetCoroutine.isUpdatedCPK_ = true;
                            }

                            // Skips the disk check below, because a changed hash always needs a
                            // new download.
                            continue;
                        }
                        else
                        {
                            isExists = Valdezo.Utility.FileUtility.IsFileExists(fileName);
							// Marks the disk check as done, so the later step does not call
							// IsFileExists again.
							isAlreadyChecked = true;

                            if (isExists == false)
                            {
                                targetCoroutine.AddToManageDictionaries(hash.FileName,
                                    Valdezo.Utility.DownloadType.Asset, hash);

                                if (targetCoroutine.isUpdatedCPK_ == false && hash.FileName.EndsWith(".cpk"))
                                {
                                    targetCoroutine.isUpdatedCPK_ = true;
                                }
                                continue;
                            }
                        }
                    }
                }

                // Past-key entries that fail isTiming also end here, so their Timing is synced but
                // they are never queued.
                if (isExistsDownLoadTimingFile == false)
                {
                    continue;
                }

                if (isAlreadyChecked == false) 
                {
                    isExists = Valdezo.Utility.FileUtility.IsFileExists (fileName);
                }

				// When this is reached with a past key, the file was already found present, so
				// neither branch queues it. Without a past key, both branches queue, so presence
				// on disk does not matter.
				if (isExists == false) {
					targetCoroutine.AddToManageDictionaries (hash.FileName,
						Valdezo.Utility.DownloadType.Asset, hash);

					if (targetCoroutine.isUpdatedCPK_ == false && hash.FileName.EndsWith (".cpk")) {
						targetCoroutine.isUpdatedCPK_ = true;
					}
				} else if (isExists && isExistsPastKey == false) {
					targetCoroutine.AddToManageDictionaries (hash.FileName,
						Valdezo.Utility.DownloadType.Asset, hash);

					if (targetCoroutine.isUpdatedCPK_ == false && hash.FileName.EndsWith (".cpk")) {
						targetCoroutine.isUpdatedCPK_ = true;
					}
				}
            }
        }

        //-----------------------------------------------------------------------------

        private void onOptionalDownloadParseHash(StartDownLoadCustomeCoroutine targetCoroutine)
        {
            // Both shared lookups are rebuilt whenever they are null or empty, so an empty current
            // list is converted again on each call.
            Dictionary<string, DlHash> nowDictionary = StartDownLoadCustomeCoroutine.nowAssetDictionary_;
            if (nowDictionary == null || nowDictionary.Count <= 0)
            {
                StartDownLoadCustomeCoroutine.nowAssetDictionary_ = this.nowList_.ToDictionary(x => x.FileName, x => x);
                nowDictionary = StartDownLoadCustomeCoroutine.nowAssetDictionary_;
            }

            Dictionary<string, DlHash> pastDictionary = StartDownLoadCustomeCoroutine.pastAssetDictionary_;
            if (pastDictionary == null || pastDictionary.Count <= 0)
            {
                StartDownLoadCustomeCoroutine.pastAssetDictionary_ = this.pastList_.ToDictionary(x => x.FileName, x => x);
                pastDictionary = StartDownLoadCustomeCoroutine.pastAssetDictionary_;
            }

            int length = targetCoroutine.downloadTiming_.Length;

            for (int count = 0; count < length; count++)
            {
                // Each requested name is prefixed with the device folder to form the key used in
                // the current and past lists; isTiming is not applied on this path.
                string fileName = targetCoroutine.targetDevice_ + "/" + targetCoroutine.downloadTiming_[count];

                DlHash nowHashFile = null;
                if (nowDictionary.ContainsKey(fileName))
                {
                    nowHashFile = nowDictionary[fileName];
                }
                else
                {
                    Dbg.Warning("Unknown filename specifided. filename:" + fileName);

                    Dbg.iPadLog("nowDictionary count: " + nowDictionary.Count);

                    // If the current lookup is empty, the shared IsCalledDownloadAssetDlHash_ flag
                    // is reset to false; the unknown name is skipped either way.
                    if (nowDictionary.Count <= 0)
                    {
                        DlListDownLoadCustomeCoroutine.IsCalledDownloadAssetDlHash_ = false;
                    }
                    continue;
                }

                DlHash pastHashFile = null;
                if (pastDictionary.ContainsKey(fileName))
                {
                    pastHashFile = pastDictionary[fileName];

                    // The past record's Timing is synced in place, as on the full-list path.
                    if (nowHashFile != null)
                    {
                        if (pastHashFile.Timing != nowHashFile.Timing)
                        {
                            pastHashFile.Timing = nowHashFile.Timing;
                        }
                    }
                }

                string localFilePath = AssetDownLoadUtility.GetAssetDirectoryPath(Valdezo.Utility.DownloadType.Asset) + "/" + nowHashFile.FileName;

                bool isExists = Valdezo.Utility.FileUtility.IsFileExists(localFilePath);

                // Queues when the local file is missing, when no past record exists, or when the
                // current and past hashes differ. A present file with a matching hash is left
                // alone.
                if (!isExists)
                {
                    targetCoroutine.AddToManageDictionaries(nowHashFile.FileName,
                        Valdezo.Utility.DownloadType.Asset, nowHashFile);

                    if (targetCoroutine.isUpdatedCPK_ == false && nowHashFile.FileName.EndsWith(".cpk"))
                    {
                        targetCoroutine.isUpdatedCPK_ = true;
                    }
                }
                //-----------------------------------
                // pastDictionary not Exists.
                else if (pastHashFile == null)
                {
                    targetCoroutine.AddToManageDictionaries(nowHashFile.FileName,
                        Valdezo.Utility.DownloadType.Asset, nowHashFile);

                    if (targetCoroutine.isUpdatedCPK_ == false && nowHashFile.FileName.EndsWith(".cpk"))
                    {
                        targetCoroutine.isUpdatedCPK_ = true;
                    }
                }
                else if (nowHashFile.Hash != pastHashFile.Hash)
                {
                    targetCoroutine.AddToManageDictionaries(nowHashFile.FileName,
                        Valdezo.Utility.DownloadType.Asset, nowHashFile);

                    if (targetCoroutine.isUpdatedCPK_ == false && nowHashFile.FileName.EndsWith(".cpk"))
                    {
                        targetCoroutine.isUpdatedCPK_ = true;
                    }
                }
            }
        }
    }
}
