using Valdezo.Utility;
using System;
using System.Collections.Generic;

/// <summary>
/// ミュージックビデオ情報
/// </summary>
[Serializable]
public class MusicVideoInfo : BaseModel<MusicVideoInfo>
{
    /// <summary>
    /// 楽曲リソースID
    /// </summary>
    [UnityEngine.SerializeField]
    private int musicRecouceId;
    
    /// <summary>
    /// 初回クリアフラグ
    /// </summary>
    [UnityEngine.SerializeField]
    private int firstClearFlag;

    /// <summary>
    /// リプレイ可能
    /// </summary>
    [UnityEngine.SerializeField]
    private int replayPermit;
    
    /// <summary>
    /// はじめからプレイ可能フラグ
    /// </summary>
    [UnityEngine.SerializeField]
    private int openFlag;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パース対象のデータ</param>
    public MusicVideoInfo(Dictionary<object, object> param = null)
    {
        // A null map leaves all flags at zero.
        if (param == null)
            return;

        // Keys are decoded and matched by name; the flags stay ints exactly as the server sends
        // them.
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
        // The property keeps the field's spelling, so server keys must use the same spelling to
        // reach it.
        get { return musicRecouceId; }
        set { musicRecouceId = value; }
    }
    
    /// <summary>
    /// 初回クリアフラグ
    /// </summary>
    public int FirstClearFlag
    {
        get { return firstClearFlag; }
        set { firstClearFlag = value; }
    }

    /// <summary>
    /// リプレイ可能
    /// </summary>
    public int ReplayPermit
    {
        get { return replayPermit; }
        set { replayPermit = value; }
    }
    
    /// <summary>
    /// はじめからプレイ可能フラグ
    /// </summary>
    public int OpenFlag
    {
        get { return openFlag; }
        set { openFlag = value; }
    }

}
