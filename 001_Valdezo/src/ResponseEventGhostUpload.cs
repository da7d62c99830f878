/*
 * Holds the ghost event upload reply, which carries only an upload time; the constructor decodes
 * each byte-array key and forwards its value unconverted to SetProperty.
 */
using System;
using System.Collections.Generic;

using Valdezo.Utility;

/// <summary>
/// イベントゴーストアップロード REP_EVENT_GHOST_UPLOAD
/// </summary>
[Serializable]
public class ResponseEventGhostUpload : BaseModel<ResponseEventGhostUpload>
{





    #region レスポンス
    /// <summary>
    /// アップロード時間
    /// </summary>
    [UnityEngine.SerializeField]
    int uploadTime;

    #endregion レスポンス

    public ResponseEventGhostUpload(Dictionary<object, object> param = null)
    {
        // With null input the upload time stays 0.
        if (param == null) return;


        foreach (var data in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
            SetProperty(key, data.Value);
        }
    }

    #region Reaponseプロパティ
    public int UploadTime
    {
        get { return this.uploadTime; }
        set { uploadTime = value; }
    }
    #endregion Reaponseプロパティ

}
