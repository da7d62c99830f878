//-----------------------------------------------------------------------------
// インクルード.
//-----------------------------------------------------------------------------
using UnityEngine;
using System;
using System.IO;
using System.Collections;

namespace Valdezo.Network.AssetDownLoad
{
    /// <summary>
    /// Downloads a single file named by a DlHash and is yielded from a Unity coroutine as a custom
    /// yield instruction. Banners are buffered in memory and written once complete. Every other
    /// type is streamed to a ".tmp" file, which is renamed into place and then recorded through
    /// UpdateHash. isSuccess_, downloadError_ and isDone_ report the outcome.
    /// </summary>
    public class DownLoadOneCustomeCoroutine : BaseDownLoadCustomeCoroutine
    {
        //-----------------------------------------------------------------------------
        // フィールド.
        //-----------------------------------------------------------------------------
        private DlHash downloadHashFile_;

        /// <summary>
        /// These two lookups are not used for the download itself; they are passed unchanged to
        /// AssetDownLoadUtility.UpdateHash once a non-banner download succeeds.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, DlHash> localDownLoadListDictionary_;
        private System.Collections.Generic.Dictionary<string, MasterDataHash> localMasterDlHashDictionary_;

        private uint saveEnableThread_;

        /// <summary>
        /// Set only at the end of executeDownLoadOne, after the client has been disposed, so it
        /// becomes true on failure as well as on success.
        /// </summary>
        public bool isDone_;

        /// <summary>
        /// targetDevice_ is copied before anything else because createFilePath later uses it to
        /// build the URL; the path fields are built lazily on the first keepWaiting read, not here.
        /// </summary>
        public DownLoadOneCustomeCoroutine(AssetDownloadManager assetDownLoadManager, Valdezo.Utility.DownloadType type, DlHash downloadHashFile
            , System.Collections.Generic.Dictionary<string, DlHash> localDownLoadListDic, System.Collections.Generic.Dictionary<string, MasterDataHash> localMasterDlHashDic)
            : base(type, downloadHashFile.FileName, assetDownLoadManager.appleCheckFlag_)
        {

            targetDevice_ = assetDownLoadManager.targetDevice_;

            Initialize(type, downloadHashFile.FileName);

            this.downloadHashFile_ = downloadHashFile;

            this.localDownLoadListDictionary_ = localDownLoadListDic;
            this.localMasterDlHashDictionary_ = localMasterDlHashDic;
        }

        /// <summary>
        /// The running download iterator, created on first use so that no work or I/O starts in the
        /// constructor.
        /// </summary>
        private IEnumerator execute_;

        public override bool keepWaiting
        {
            get
            {
                // Each read advances the download by one step; it returns true while
                // executeDownLoadOne still has a yield pending, and false once it has run past
                // isDone_ = true, which ends the wait.
                return (execute_ ?? (execute_ = executeDownLoadOne())).MoveNext();
            }
        }

        protected override void Initialize(Valdezo.Utility.DownloadType type, string fileName)
        {
            base.Initialize(type, fileName);
        }

        /// <summary>
        /// Bytes per mebibyte. The size checks use integer division, so sizes are truncated:
        /// 3,000,000 bytes gives 2 and 3,145,728 gives 3.
        /// </summary>
        private static readonly ulong MegaByteUnitValue = 1048576;

        public IEnumerator executeDownLoadOne()
        {
            // Must run once, first: it appends fileName_ to filePath_ and clears stale files
            // before the client is opened on those paths.
            this.createFilePath();
            if (this.currentAssetType_ == Valdezo.Utility.DownloadType.Banner)
            {
                // The banner client is given no temp path, so the body stays in memory until
                // completeBannerDownLoad writes it.
                using (URLClient.HTTPClient client = new URLClient.HTTPClient(this.targetUrl_))
                {
                    saveEnableThread_ = client.ConnectionID;
                    // Yields one frame per poll; the caller's keepWaiting read resumes here.
                    while (client.IsDone == false)
                    {
                        yield return null;
                    }
                    // After a connection timeout, the shared directory cache is cleared, so later
                    // downloads check for and create their directories again.
                    isSuccess_ = completeBannerDownLoad(client, filePath_);
                    // downloadError_ is filled only when the client reports an Error; a failure
                    // with only an HTTP status of 400 or more leaves it unset.
                    if (isSuccess_ == false && client.Error != null)
                    {
                        downloadError_ = new URLClient.Error(client.Error.Domain, client.Error.Code, client.Error.Description);
                        if (client.Error.Code == (long)URLClient.HTTPClient.URLClientError.CONNECTED_TIMEOUT)
                        {
                            BaseDownLoadCustomeCoroutine.ClearAlreadyDetectCollection();
                        }
                    }
                }
            }
            else
            {
                // Non-banner bodies are streamed by the client into tempFilePath_ rather than held
                // in memory.
                using (URLClient.HTTPClient client = new URLClient.HTTPClient(this.targetUrl_, this.tempFilePath_))
                {
                    bool isAlreadySearchStorage = false;
                    while (client.IsDone == false)
                    {
                        // The storage check runs once, on the first frame where response headers
                        // exist, so an oversized download can be cancelled early.
                        if (client.Response != null && isAlreadySearchStorage == false)
                        {
                            isAlreadySearchStorage = true;
                            this.IsStorageAvaliable(client);
                        }
                        yield return null;
                    }
                    // Must come after the loop: it reads isCapacityErrorOccuerd, which
                    // IsStorageAvaliable may have set while the download ran.
                    isSuccess_ = this.comleteOtherDownLoad(client, filePath_, tempFilePath_);
                    if (isSuccess_ == false && client.Error != null)
                    {
                        this.downloadError_ = new URLClient.Error(client.Error.Domain, client.Error.Code, client.Error.Description);
                        if (client.Error.Code == (long)URLClient.HTTPClient.URLClientError.CONNECTED_TIMEOUT)
                        {
                            BaseDownLoadCustomeCoroutine.ClearAlreadyDetectCollection();
                        }
                    }
                }
            }
            isDone_ = true;
        }

        /// <summary>
        /// Builds targetUrl_ from the shared URL factory, after first setting that factory's
        /// apple-check flag from this instance. It then appends the file name to filePath_, so
        /// calling it twice would append the name twice.
        /// </summary>
        private void createFilePath()
        {
            AssetUrlStringFactory.Instance.appleCheckFlag_ = this.isAppleCheck_;
            this.targetUrl_ = AssetUrlStringFactory.Instance.GetAssetUrl(this.currentAssetType_, this.fileName_, targetDevice_);
            if (currentAssetType_ == Valdezo.Utility.DownloadType.Banner)
            {
                // Banner paths are joined with no separator, unlike the "/" used for other types.
                filePath_ = filePath_ + fileName_;

                tempFilePath_ = filePath_ + ".tmp";
                // Removes a leftover temp file from an earlier interrupted run.
                if (Valdezo.Utility.FileUtility.IsFileExists(tempFilePath_))
                {
                    File.Delete(tempFilePath_);
                }

                string directoryPath = System.IO.Path.GetDirectoryName(filePath_);
                // alreadyDetectCollection_ is static and shared by all instances, so each
                // directory is checked and created at most once until ClearAlreadyDetectCollection
                // empties it.
                bool existsKey = BaseDownLoadCustomeCoroutine.alreadyDetectCollection_.Contains(directoryPath);
                if (existsKey == false)
                {
                    BaseDownLoadCustomeCoroutine.alreadyDetectCollection_.Add(directoryPath);
                    if (Valdezo.Utility.FileUtility.IsFileExists(directoryPath) == false)
                    {                        
                        Valdezo.Utility.FileUtility.CreateDirectory(directoryPath);
                    }
                }
            }
            else
            {
                filePath_ = filePath_ + "/" + fileName_;
                tempFilePath_ = filePath_ + ".tmp";

                if (Valdezo.Utility.FileUtility.IsFileExists(tempFilePath_))
                {
                    File.Delete(tempFilePath_);
                }

                string directoryPath = System.IO.Path.GetDirectoryName(filePath_);
                bool existsKey = BaseDownLoadCustomeCoroutine.alreadyDetectCollection_.Contains(directoryPath);
                if (existsKey == false)
                {
                    BaseDownLoadCustomeCoroutine.alreadyDetectCollection_.Add(directoryPath);

                    if (Valdezo.Utility.FileUtility.IsFileExists(directoryPath) == false)
                    {
                        Valdezo.Utility.FileUtility.CreateDirectory(directoryPath);
                    }
                }
                // Deletes any old copy first, so a failed download cannot leave a stale file in
                // place, and so the File.Move of the finished temp file does not hit an existing
                // destination, which .NET would reject.
                if (Valdezo.Utility.FileUtility.IsFileExists(filePath_))
                {
                    File.Delete(filePath_);
                }
            }
        }

        private bool completeBannerDownLoad(URLClient.HTTPClient client, string saveFilePath)
        {
            // Writes only for a finished, error-free response with status below 400, and only if
            // the body size in whole MB is below storageAvailableMb. For example, 2 against 5 free
            // is written, while 5 against 5 sets the capacity flag instead.
            if (client.IsDone && client.Error == null && client.Response.StatusCode < 400)
            {
                //-----------------------------------------------
                //ここでストレージ容量を確認して。
                //-----------------------------------------------
                if(client.Response.AcquiredContentLength / MegaByteUnitValue < StorageUtility.storageAvailableMb)
                {
                    Valdezo.Utility.FileUtility.WriteAllBytes(saveFilePath, client.Response.ContentToBytes(), true);
                }
                else
                {
                    isCapacityErrorOccuerd = true;
                }

            }
            else
            {
                if (client.Error == null)
                {
                    Dbg.Error("AssetDownloadManager_BannerDl error:" + client.Response.StatusCode + ":" + client.Request.url);
                }
                else
                {
                    Dbg.Error("AssetDownloadManager_BannerDl error:" + client.Error.Code + ":" + client.Request.url);
                }
            }
            return true;
        }

        private bool comleteOtherDownLoad(URLClient.HTTPClient client, string saveFilePath, string tempFilePath)
        {
            if (client.IsDone && client.Error == null && client.Response.StatusCode < 400
                && isCapacityErrorOccuerd == false)
            {
                // The temp file is moved only if it exists; the hash is updated either way.
                if (File.Exists(tempFilePath))
                {
                    File.Move(tempFilePath, saveFilePath);
                }
                // Records the new hash in the local lookups passed to the constructor, so the hash
                // parsers can compare against it on a later run.
                AssetDownLoadUtility.UpdateHash(this.currentAssetType_,
                            this.downloadHashFile_, false,
                            this.localDownLoadListDictionary_,
                            this.localMasterDlHashDictionary_);
                return true;
            }
            else
            {
                if (client.Error == null)
                {
                    Dbg.Error("AssetDownloadManager_ContentsDl error:" + client.Response.StatusCode
                                         + ":" + client.Request.url);
                }
                else
                {
                    Dbg.Error("AssetDownloadManager_ContentsDl error:" + client.Error.Code
                                         + ":" + client.Request.url);
                }
            }
            // Returns false when the request did not finish cleanly, when the status was 400 or
            // more, or when a capacity error was flagged.
            return false;
        }

        /// <summary>
        /// Compares the size the response header announces, in whole MB, with the free space. For
        /// example, 3,145,728 bytes is 3 MB, and with 3 MB free, 3 &gt;= 3 triggers a cancel.
        /// </summary>
        private void IsStorageAvaliable(URLClient.HTTPClient client)
        {
            ulong ulongEACL = client.Response.ExpectedAcquiredContentLength;
            if(ulongEACL / MegaByteUnitValue >= StorageUtility.storageAvailableMb)
            {
                // The capacity flag is set only if Cancel reports success; if the cancel fails,
                // the download continues and may still complete.
                bool delChacenl = client.Cancel();
                if (delChacenl)
                {
                    this.isCapacityErrorOccuerd = true;
                    Valdezo.Debug.Log.Error("storageCapacity is not enough");
                }
            }
        }
    }
}
