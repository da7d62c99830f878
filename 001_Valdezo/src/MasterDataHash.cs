/*
 * Pairs a master data file name with its hash string, set through the properties or duplicated by
 * copy.
 */
using System;

/// <summary>
/// マスターデータハッシュの丸ごと
/// </summary>
[Serializable]
public class MasterDataHash
{
    /// <summary>
    /// ファイル名
    /// </summary>
    [UnityEngine.SerializeField]
    private string fileName;

    /// <summary>
    /// ハッシュ値
    /// </summary>
    [UnityEngine.SerializeField]
    private string hash;


    /// <summary>
    /// ファイル名
    /// </summary>
    public string FileName 
    {
        get { return fileName; }
        set { fileName = value; }
    }

    /// <summary>
    /// ハッシュ値
    /// </summary>
    public string Hash 
    {
        get { return hash; }
        set { hash = value; }
    }

    /// <summary>
    /// Returns a new instance holding the same two strings; setting a field on either one
    /// afterwards does not affect the other.
    /// </summary>
    public MasterDataHash copy()
    {
        MasterDataHash baseModel = new MasterDataHash();
        baseModel.fileName = fileName;
        baseModel.hash = hash;
        return baseModel;
    }
}
