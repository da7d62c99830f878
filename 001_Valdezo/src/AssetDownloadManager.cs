/*
 * Queues download requests and runs them one at a time as coroutines, first loading the server
 * status times when none are known. OnFinishDownload frees the slot and starts the next queued
 * request. Retry and resume stop the running request and start a rebuilt copy of it, while Stop
 * drops both the running and the queued requests. Separately, downloaded cpk files are opened as
 * zip archives held in binderDictionary_, and the CSV, image and script getters read from local
 * folders or those archives. SetMultiBind must run before archive reads can find anything, apart
 * from the CSV path, which binds one cpk itself on a miss.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Network.AssetDownLoad;
using Valdezo.Parts;
using Valdezo.Scene;
using Valdezo.Scene.FirstDownload;
using Valdezo.Utility;

/// <summary>
/// アセットダウンロード管理.
/// Runs one download request at a time (hash lists, then the changed files) through
/// StartDownLoadCustomeCoroutine, and reads CSV, image and script files from the downloaded data.
/// </summary>
public class AssetDownloadManager : Singleton<AssetDownloadManager>
{
    #region Field
    /// <summary>現在のダウンロード状態.</summary>
    public static AssetDownloadStatus assetDownloadStatus_ = AssetDownloadStatus.Idle;

    /// <summary>アセットの端末フォルダ.</summary>
    public string targetDevice_ = "Android";

    /// <summary>申請版チェック用URLを使うかどうか.</summary>
    public bool appleCheckFlag_;

    /// <summary>Bound cpk archives by file name, each read as an archive of its entries.</summary>
    public Dictionary<string, ZipArchive> binderDictionary_ = new Dictionary<string, ZipArchive>();

    /// <summary>
    /// The request being run; null means the slot is free, which startNext checks before dequeuing.
    /// </summary>
    private StartDownLoadCustomeCoroutine current_;
    /// <summary>
    /// Handle of the coroutine running current_, kept so stopCurrent can stop it; OnFinishDownload
    /// and stopCurrent reset it to null.
    /// </summary>
    private Coroutine currentCoroutine_;
    /// <summary>
    /// Requests made while another runs, started later in arrival order.
    /// </summary>
    private Queue<StartDownLoadCustomeCoroutine> waitingQueue_ = new Queue<StartDownLoadCustomeCoroutine>();
    #endregion

    #region Property
    /// <summary>チュートリアル中かどうか.</summary>
    public bool tutorialFlag_
    {
        // True until the user preference records that the tutorial was cleared.
        get { return !DataManager.UserPreference.TutorialClearFlag; }
    }

    /// <summary>初回ダウンロード画面.</summary>
    public FirstDownloadSceneDisplay FirstDownLoadSceneDisplay_ { get; set; }
    #endregion

    public override void OnInitialize()
    {
        DontDestroyOnLoad(this);
    }

    #region Download
    public static AssetDownloadStatus GetDownloadStatus()
    {
        return assetDownloadStatus_;
    }

    public bool IsAssetDownload()
    {
        return assetDownloadStatus_ == AssetDownloadStatus.Downloading;
    }

    /// <summary>
    /// ダウンロード開始. path holds the timing ("1", "2", "3") or the asset file names to fetch.
    /// </summary>
    public void Download(Action callBack, DownloadShow process, DownloadType category, bool isConfirm, DownloadGage param, params string[] path)
    {
        Download(callBack, process, category, isConfirm, param, null, path);
    }

    public void Download(Action callBack, DownloadShow process, DownloadType category, bool isConfirm, DownloadGage param, FirstDownloadSceneDisplay display, params string[] path)
    {
        // A null path becomes an empty array, so the request never receives null.
        var request = new StartDownLoadCustomeCoroutine(callBack, category, process, path ?? new string[0], targetDevice_, this);
        request.downloadGageExtra = param;
        // An explicit display wins; otherwise the one set through FirstDownLoadSceneDisplay_ is
        // used, which may itself be null.
        request.firstDownloadDisplay_ = display ?? FirstDownLoadSceneDisplay_;
        waitingQueue_.Enqueue(request);
        // Starts the request now only if nothing is running; otherwise it waits in the queue.
        startNext();
    }

    private void startNext()
    {
        // Returns while a request is running, and does nothing on an empty queue.
        if (current_ != null || waitingQueue_.Count == 0)
        {
            return;
        }
        startRequest(waitingQueue_.Dequeue());
    }

    private void startRequest(StartDownLoadCustomeCoroutine request)
    {
        // current_ is set before the coroutine starts, so a Download call made meanwhile only
        // queues.
        current_ = request;
        currentCoroutine_ = StartCoroutine(startWithStatus(request));
    }

    /// <summary>
    /// The download URLs carry the server's data update times (StatusServer.D); before the first
    /// download, when no API answer has given them yet, they are read from the status file.
    /// </summary>
    private IEnumerator startWithStatus(StartDownLoadCustomeCoroutine request)
    {
        // An empty D means no update times are known yet.
        if (DataManager.StatusServer.D.Count == 0)
        {
            URLClient.HTTPRequest statusRequest = new URLClient.HTTPRequest();
            statusRequest.SetURL(DataManager.UserPreference.StatusServer).Get();
            using (URLClient.HTTPClient client = new URLClient.HTTPClient(statusRequest, null))
            {
                client.Start();
                while (client.IsDone == false)
                {
                    yield return null;
                }
                // On a transport error or a status code of 400 or above, StatusServer stays as it
                // was and the download still goes ahead.
                if (client.Error == null && client.Response.StatusCode < 400)
                {
                    // The body is unpacked as MessagePack into a dictionary that replaces
                    // DataManager.StatusServer.
                    DataManager.StatusServer = new StatusServer(new MsgPack.BoxingPacker().Unpack(client.Response.ContentToBytes()) as Dictionary<object, object>);
                }
            }
        }
        // Runs the request's own download coroutine inside this one, so currentCoroutine_ covers
        // both the status fetch and the download.
        yield return request.executeStartDownLoad();
    }

    private void stopCurrent()
    {
        if (currentCoroutine_ != null)
        {
            StopCoroutine(currentCoroutine_);
            // Cleared so later calls see no coroutine running.
            currentCoroutine_ = null;
        }
    }

    /// <summary>ダウンロード完了通知.</summary>
    public void OnFinishDownload()
    {
        // Frees the slot first; otherwise startNext would return at once.
        current_ = null;
        currentCoroutine_ = null;
        startNext();
    }

    /// <summary>Restarts the current request from its hash lists.</summary>
    private void restartCurrent()
    {
        stopCurrent();
        // The failed request is kept to copy its settings; if nothing is running, the status is
        // reset and the next queued request starts instead.
        StartDownLoadCustomeCoroutine failed = current_;
        if (failed == null)
        {
            assetDownloadStatus_ = AssetDownloadStatus.Idle;
            startNext();
            return;
        }
        // Destroys the failed request's prefabs before a fresh request is built from its callback,
        // type, display mode, timing and device.
        failed.DestroyPrefabs();
        var retry = new StartDownLoadCustomeCoroutine(failed.finishAction_, failed.downloadType_, failed.downloadShow_, failed.downloadTiming_, targetDevice_, this);
        retry.downloadGageExtra = failed.downloadGageExtra;
        retry.firstDownloadDisplay_ = failed.firstDownloadDisplay_;
        retry.needErrorRetry_ = true;
        // The status goes back to Idle before the retry starts; the retry takes the slot directly,
        // ahead of any queued requests.
        assetDownloadStatus_ = AssetDownloadStatus.Idle;
        startRequest(retry);
    }

    /// <summary>エラーダイアログのリトライ.</summary>
    public EventDelegate RetryDelegate()
    {
        // The dialog's retry button calls restartCurrent, which rebuilds the running request.
        return new EventDelegate(new EventDelegate.Callback(restartCurrent));
    }

    /// <summary>アプリ復帰時に中断したダウンロードをやり直す.</summary>
    public void ApplicationPause()
    {
        // Same path as the dialog retry: the interrupted request is stopped and rebuilt.
        restartCurrent();
    }

    /// <summary>実行中と待機中のダウンロードを止める.</summary>
    public void Stop()
    {
        stopCurrent();
        if (current_ != null)
        {
            // The running request is torn down and dropped; queued requests are discarded without
            // starting, so their callbacks never run.
            current_.OnDestructor();
            current_ = null;
        }
        waitingQueue_.Clear();
        assetDownloadStatus_ = AssetDownloadStatus.Idle;
    }

    public void ShowDownloadPrefab(int panelDepth)
    {
        // Does nothing when no request is running.
        if (current_ != null)
        {
            current_.ShowDownloadPrefab(panelDepth);
        }
    }

    /// <summary>アバター用のダウンロードリストを現在のリストから作る.</summary>
    public void SetForAvatarHash()
    {
        // Builds a new DownloadData from the current list for AssetDownloadManagerForAvatar to
        // compare against.
        DataManager.ForAvatarDownloadList.AssetData = new DownloadData(DataManager.DownloadList.AssetData);
    }

    /// <summary>ダウンロード済みリスト(dba)を保存して返す.</summary>
    public byte[] GetDbaFile(byte[] data)
    {
        // The bytes are written to the persistent data path under the server download list name
        // and returned unchanged.
        FileUtility.WriteAllBytes(FileUtility.GetPersistentDataPath() + UserPreferenceConst.ServerDownloadListFileName, data, true);
        return data;
    }

    /// <summary>CSV辞書の初期化 (GameManagerと同じ手順).</summary>
    public void InitializeCSVDictionarys(Action endAction)
    {
        // Runs GameManager's coroutine on this object, which DontDestroyOnLoad keeps across scene
        // loads.
        StartCoroutine(GameManager.Instance_.InitializeCSVDictionarys(endAction));
    }
    #endregion

    #region Cpk
    /// <summary>ダウンロード済みのcpkを全てバインドする.</summary>
    public void SetMultiBind(Action endAction)
    {
        // cpks are looked for in the device folder under the Asset directory, such as
        // ".../Android".
        string cpkDirectory = AssetDownLoadUtility.GetAssetDirectoryPath(DownloadType.Asset) + "/" + targetDevice_;
        if (Directory.Exists(cpkDirectory))
        {
            // Only .cpk files directly in that folder are opened, each keyed by its file name;
            // endAction runs even when the folder is missing.
            foreach (string cpkPath in Directory.GetFiles(cpkDirectory, "*.cpk"))
            {
                bindCpk(Path.GetFileName(cpkPath));
            }
        }
        if (endAction != null)
        {
            endAction();
        }
    }

    private bool bindCpk(string cpkName)
    {
        // An already bound name returns true without reopening the file.
        if (binderDictionary_.ContainsKey(cpkName))
        {
            return true;
        }
        string cpkPath = AssetDownLoadUtility.GetAssetDirectoryPath(DownloadType.Asset) + "/" + targetDevice_ + "/" + cpkName;
        // A missing file returns false and leaves the dictionary unchanged.
        if (!FileUtility.IsFileExists(cpkPath))
        {
            return false;
        }
        try
        {
            // The archive stays open until UnbindAllCpk disposes it.
            binderDictionary_.Add(cpkName, ZipFile.OpenRead(cpkPath));
            return true;
        }
        catch (InvalidDataException e)
        {
            // A file that is not a valid zip is logged and skipped; other exception types
            // propagate to the caller.
            Dbg.Error("cpk bind error: " + cpkName + " " + e.Message);
            return false;
        }
    }

    public void UnbindAllCpk()
    {
        // Every open archive is disposed before clearing, so the files are released.
        foreach (ZipArchive binder in binderDictionary_.Values)
        {
            binder.Dispose();
        }
        binderDictionary_.Clear();
    }

    /// <summary>Reads a file from the bound cpks; null when none holds it.</summary>
    private byte[] loadFromCpk(string path)
    {
        // Archives are searched in dictionary order and the first holding an entry with exactly
        // this name wins.
        foreach (ZipArchive binder in binderDictionary_.Values)
        {
            ZipArchiveEntry entry = binder.GetEntry(path);
            if (entry == null)
            {
                continue;
            }
            using (Stream stream = entry.Open())
            using (MemoryStream memory = new MemoryStream())
            {
                // The whole entry is copied into memory, so the returned array does not depend on
                // the archive staying open.
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
        return null;
    }

    /// <summary>Reads a file from a local folder first, then from the bound cpks.</summary>
    private byte[] loadFile(string path, string localDirectory)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        // A rooted path is used as is; a relative one is joined, so "a/b.png" becomes
        // localDirectory + "/a/b.png", while the cpk lookup keeps the original path.
        string localPath = Path.IsPathRooted(path) ? path : localDirectory + "/" + path;
        if (FileUtility.IsFileExists(localPath))
        {
            return FileUtility.ReadAllBytes(localPath);
        }
        // A local file wins over an archive entry with the same relative path.
        return loadFromCpk(path);
    }
    #endregion

    #region Files
    public void GetCSVFile(Action<byte[]> success, Action failure, CSVFormat format, string id = "", int position = 0)
    {
        string path = FileUtility.GetCSV(format, id, position);
        // CSVs are read only from the bound cpks, never from local folders.
        byte[] data = loadFromCpk(path);
        // For formats flagged for it, a miss binds that format's cpk and reads once more; the
        // second read is skipped if binding fails.
        if (data == null && FileUtility.IsCalledSetMultiBindOnLoadFailed(format) && bindCpk(FileUtility.GetImportantCSVCpkFileName(format)))
        {
            data = loadFromCpk(path);
        }
        if (data != null)
        {
            success(data);
        }
        else
        {
            // A missing CSV is always logged; the failure callback is optional.
            Dbg.Error("CSV not found: " + path);
            if (failure != null)
            {
                failure();
            }
        }
    }

    /// <summary>
    /// GetCSVFile read as CSV rows into setRows; endAction runs after it, and also when the file is missing.
    /// </summary>
    public void GetCSVRows(Action<List<string[]>> setRows, Action endAction, CSVFormat format, string id = "")
    {
        // endAction also serves as the failure callback, so it runs once either way, while setRows
        // runs only on success.
        GetCSVFile(x =>
        {
            // The bytes are decoded to text and split into rows before setRows gets them.
            setRows(CsvUtility.CsvToList(ConvertUtility.ConvertByteToStringEncode(x)));
            if (endAction != null)
            {
                endAction();
            }
        }, endAction, format, id);
    }

    /// <summary>
    /// The read finishes before the first step returns, and the coroutine ends at once.
    /// </summary>
    public IEnumerator GetCSVFileAsync(Action<byte[]> success, Action failure, CSVFormat format, string id = "", int position = 0)
    {
        GetCSVFile(success, failure, format, id, position);
        yield break;
    }

    public Coroutine GetImageFile(Action<byte[]> success, Action failure, Format format, params string[] ids)
    {
        // Runs the read as a coroutine on this object and returns its handle to wait on.
        return StartCoroutine(GetImageFileAsync(success, failure, format, ids));
    }

    public IEnumerator GetImageFileAsync(Action<byte[]> success, Action failure, Format format, params string[] ids)
    {
        // Images are looked for in the device folder under the Asset directory, then in the cpks.
        byte[] data = loadFile(FileUtility.GetImage(format, ids), AssetDownLoadUtility.GetAssetDirectoryPath(DownloadType.Asset) + "/" + targetDevice_);
        if (data != null)
        {
            success(data);
        }
        else if (failure != null)
        {
            // With no failure callback, a missing image is silent.
            failure();
        }
        yield break;
    }

    /// <summary>スクリプトファイルの取得. null when the file is missing.</summary>
    public byte[] GetScriptFile(Format format, string id1, string id2, string id3)
    {
        // Scripts are looked for in the Story directory without a device folder, then in the cpks.
        return loadFile(FileUtility.GetScript(format, id1, id2, id3), AssetDownLoadUtility.GetAssetDirectoryPath(DownloadType.Story));
    }
    #endregion
}
