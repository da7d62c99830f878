/*
 * Holds the ghost event retry reply, which has the same shape as the matching reply: result code,
 * recent record string, rank and upload time. Each byte-array key is decoded and its value
 * forwarded to SetProperty as it stands.
 */
using System;
using System.Collections.Generic;

using Valdezo.Utility;

/// <summary>
/// イベントゴーストリトライ REP_EVENT_GHOST_RETRY
/// </summary>
[Serializable]
public class ResponseEventGhostRetry : BaseModel<ResponseEventGhostRetry>
{





    #region レスポンス
    /// <summary>
    /// 結果
    /// "0：成功：1：失敗"
    /// </summary>
    [UnityEngine.SerializeField]
    int result;

    /// <summary>
    /// 記録保存データ直近
    /// </summary>
    [UnityEngine.SerializeField]
    string data;

    /// <summary>
    /// 順位
    /// </summary>
    [UnityEngine.SerializeField]
    int scoreRank;

    /// <summary>
    /// アップロード時間
    /// </summary>
    [UnityEngine.SerializeField]
    int uploadTime;

    #endregion レスポンス

    public ResponseEventGhostRetry(Dictionary<object, object> param = null)
    {
        // Null input leaves data null and the integers 0.
        if (param == null) return;


        // The loop's data variable shadows the data field, so inside the loop the name refers to
        // the key/value pair.
        foreach (var data in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
            // No key is special-cased; scalar values pass through without conversion.
            SetProperty(key, data.Value);
        }
    }

    #region Reaponseプロパティ
    public int Result
    {
        get { return this.result; }
        set { result = value; }
    }

    public string Data
    {
        get { return this.data; }
        set { data = value; }
    }

    public int ScoreRank
    {
        get { return this.scoreRank; }
        set { scoreRank = value; }
    }

    public int UploadTime
    {
        get { return this.uploadTime; }
        set { uploadTime = value; }
    }
    #endregion Reaponseプロパティ

}
