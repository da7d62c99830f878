/*
 * Keeps the hashes of the files already on the device, grouped as master data, music, story and
 * asset data, plus the sound contents and the cue sheet dates. Each property creates and stores an
 * empty object the first time it is read while its field is null. A list loaded without one of
 * these fields, or set to null, therefore still reads as empty, and items added through the getter
 * stay in this object.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ダウンロード済みファイルのハッシュリスト.
/// Saved by UserPreferenceUtility.DownloadListSave (packed with ObjectPacker) and compared with the
/// server's lists to find the files to fetch.
/// </summary>
[Serializable]
public class DownloadList
{
    /// <summary>
    /// These fields are what gets saved; the properties never hand out null, even when a field is
    /// null here.
    /// </summary>
    [UnityEngine.SerializeField] private List<MasterDataHash> masterDataHash;
    [UnityEngine.SerializeField] private DownloadData musicData;
    [UnityEngine.SerializeField] private DownloadData storyData;
    [UnityEngine.SerializeField] private DownloadData assetData;
    [UnityEngine.SerializeField] private Dictionary<string, string> contentsDictionary;
    [UnityEngine.SerializeField] private List<string> cueSheetDateList;

    /// <summary>マスターデータのハッシュ</summary>
    public List<MasterDataHash> MasterDataHash
    {
        // The ?? assignment stores the new list, so a second read returns the same instance and
        // not a fresh empty one.
        get { return masterDataHash ?? (masterDataHash = new List<MasterDataHash>()); }
        set { masterDataHash = value; }
    }

    /// <summary>楽曲のハッシュ</summary>
    public DownloadData MusicData
    {
        get { return musicData ?? (musicData = new DownloadData()); }
        set { musicData = value; }
    }

    /// <summary>ストーリーのハッシュ</summary>
    public DownloadData StoryData
    {
        get { return storyData ?? (storyData = new DownloadData()); }
        set { storyData = value; }
    }

    /// <summary>アセットのハッシュ</summary>
    public DownloadData AssetData
    {
        get { return assetData ?? (assetData = new DownloadData()); }
        set { assetData = value; }
    }

    /// <summary>サウンドの内容</summary>
    public Dictionary<string, string> ContentsDictionary
    {
        get { return contentsDictionary ?? (contentsDictionary = new Dictionary<string, string>()); }
        // Setting null is allowed; the next read replaces it with a new empty dictionary.
        set { contentsDictionary = value; }
    }

    /// <summary>キューシートの日付</summary>
    public List<string> CueSheetDateList
    {
        get { return cueSheetDateList ?? (cueSheetDateList = new List<string>()); }
        set { cueSheetDateList = value; }
    }
}
