/*
 * Downloads the named avatar assets one after another in a coroutine, skipping each whose hash in
 * DataManager.AssetData matches the avatar list (DataManager.ForAvatarDownloadList) and whose file
 * exists, then runs the callback. AssetDownloadManager supplies the device folder and is handed to
 * each single-file download, and newly fetched names are appended to the avatar list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Valdezo.Data;
using Valdezo.Network.AssetDownLoad;
using Valdezo.Utility;

/// <summary>
/// アバター表示用のアセットダウンロード.
/// Checks the named asset files against DataManager.ForAvatarDownloadList (set up by
/// AssetDownloadManager.SetForAvatarHash) and fetches those that changed or are missing, so a
/// shown avatar never waits for the main download queue.
/// </summary>
public class AssetDownloadManagerForAvatar : Singleton<AssetDownloadManagerForAvatar>
{
    public override void OnInitialize()
    {
        DontDestroyOnLoad(this);
    }

    public void Download(Action callBack, DownloadShow process, DownloadType category, bool isConfirm, params string[] path)
    {
        // Starts at once; there is no queue here, so calls can run side by side.
        StartCoroutine(executeDownload(callBack, category, path ?? new string[0]));
    }

    private IEnumerator executeDownload(Action callBack, DownloadType category, string[] path)
    {
        AssetDownloadManager manager = Singleton<AssetDownloadManager>.Instance;
        // Both lists are keyed by file name including the device folder; ToDictionary throws if a
        // list holds one name twice.
        Dictionary<string, DlHash> nowDictionary = DataManager.AssetData.AndroidList.ToDictionary(x => x.FileName, x => x);
        Dictionary<string, DlHash> pastDictionary = DataManager.ForAvatarDownloadList.AssetData.AndroidList.ToDictionary(x => x.FileName, x => x);
        string directory = AssetDownLoadUtility.GetAssetDirectoryPath(category);

        // A name given twice is checked only once.
        foreach (string fileName in path.Distinct())
        {
            string targetName = manager.targetDevice_ + "/" + fileName;
            DlHash nowHash;
            if (!nowDictionary.TryGetValue(targetName, out nowHash))
            {
                Dbg.Warning("Unknown filename specifided. filename:" + targetName);
                continue;
            }
            DlHash pastHash;
            bool isKnown = pastDictionary.TryGetValue(targetName, out pastHash);
            // Skipped only when the name is in the avatar list, the hashes match and the file
            // exists; a deleted file is fetched again even with equal hashes.
            if (isKnown && pastHash.Hash == nowHash.Hash && FileUtility.IsFileExists(directory + "/" + targetName))
            {
                continue;
            }

            var downLoadOne = new DownLoadOneCustomeCoroutine(manager, category, nowHash, pastDictionary, null);
            // Each file is fetched only after the previous one finishes.
            yield return downLoadOne;
            if (!downLoadOne.isSuccess_)
            {
                Dbg.Error("AssetDownloadManagerForAvatar download error: " + targetName);
                // A failed file is logged and skipped; the callback still runs at the end.
                continue;
            }
            // Only names not yet listed are appended, so a name is not added twice.
            if (!isKnown)
            {
                DataManager.ForAvatarDownloadList.AssetData.AndroidList.Add(nowHash);
            }
        }

        if (callBack != null)
        {
            callBack();
        }
    }
}
