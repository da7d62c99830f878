/*
 * Holds, for one music resource ID, the replay permission and the open-from-start flag for the
 * hard and the expert difficulties, all as integers. The constructor decodes each byte-array key
 * of the parsed dictionary and passes it with its raw value to the base class's SetProperty. The
 * key names therefore decide which field is filled.
 */
using Valdezo.Utility;
using System;
using System.Collections.Generic;

/// <summary>
/// ミュージックビデオ開放情報
/// </summary>
[Serializable]
public class MusicVideoReleaseInfo : BaseModel<MusicVideoReleaseInfo>
{
    /// <summary>
    /// 楽曲リソースID
    /// </summary>
    [UnityEngine.SerializeField]
    private int musicRecouceId;
    
    /// <summary>
    /// 難易度ハード用リプレイ可能
    /// </summary>
    [UnityEngine.SerializeField]
    private int replayPermitHard;
    
    /// <summary>
    /// 難易度ハード用はじめからプレイ可能フラグ
    /// </summary>
    [UnityEngine.SerializeField]
    private int openFlagHard;
    
    /// <summary>
    /// 難易度エキスパート用リプレイ可能
    /// </summary>
    [UnityEngine.SerializeField]
    private int replayPermitExpert;
    
    /// <summary>
    /// 難易度エキスパート用はじめからプレイ可能フラグ
    /// </summary>
    [UnityEngine.SerializeField]
    private int openFlagExpert;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パース対象のデータ</param>
    public MusicVideoReleaseInfo(Dictionary<object, object> param = null)
    {
        // A null dictionary leaves the ID and all four flags at 0.
        if (param == null)
            return;

        // Keys are cast with `as byte[]`, so a key of any other type reaches the converter as
        // null.
        foreach (var item in param)
        {
            //パラメータ名取得
            string key = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            //値格納
            SetProperty(key, item.Value);
        }
    }

    /// <summary>
    /// 楽曲リソースID
    /// </summary>
    public int MusicRecouceId
    {
        get { return musicRecouceId; }
        set { musicRecouceId = value; }
    }
    
    /// <summary>
    /// ハード用リプレイ可能
    /// </summary>
    public int ReplayPermitHard
    {
        // The flags are plain ints with no range check, so any value the data carries is stored as
        // given.
        get { return replayPermitHard; }
        set { replayPermitHard = value; }
    }
    
    /// <summary>
    /// ハード用はじめからプレイ可能フラグ
    /// </summary>
    public int OpenFlagHard
    {
        get { return openFlagHard; }
        set { openFlagHard = value; }
    }

    /// <summary>
    /// エキスパート用リプレイ可能
    /// </summary>
    public int ReplayPermitExpert
    {
        get { return replayPermitExpert; }
        set { replayPermitExpert = value; }
    }
    
    /// <summary>
    /// エキスパート用はじめからプレイ可能フラグ
    /// </summary>
    public int OpenFlagExpert
    {
        get { return openFlagExpert; }
        set { openFlagExpert = value; }
    }
}
