/*
 * Holds the ghost event matching reply: a result code, a recent record data string, a rank and an
 * upload time. The constructor decodes each byte-array key and forwards every value to SetProperty
 * unconverted; there are no nested models to build.
 */
using System;
using System.Collections.Generic;

using Valdezo.Utility;

/// <summary>
/// イベントゴーストマッチング REP_EVENT_GHOST_MATCHING
/// </summary>
[Serializable]
public class ResponseEventGhostMatching : BaseModel<ResponseEventGhostMatching>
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

    public ResponseEventGhostMatching(Dictionary<object, object> param = null)
    {
        // With null input the string stays null and every integer stays 0, which for result
        // matches the documented success code.
        if (param == null) return;


        // Inside this loop the variable data hides the string field of the same name, so data here
        // is the dictionary entry, not the field.
        foreach (var data in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
            // Every key takes this path, including Data, so the record string arrives exactly as
            // decoded.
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
