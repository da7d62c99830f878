/*
 * Holds the image ID and URL from the image-upload response, filled by passing each decoded entry
 * to SetProperty from BaseModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 画像アップロードAPIレスポンスクラス
/// </summary>
[Serializable]
public class ResponseImageUpload : BaseModel<ResponseImageUpload>
{

    /// <summary>
    /// 画像ID
    /// </summary>
    [SerializeField]
    private int imageId;

    /// <summary>
    /// 画像URL
    /// </summary>
    [SerializeField]
    private string imageUrl;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パラメータ</param>
    public ResponseImageUpload(Dictionary<object, object> param = null)
    {
        // A null param leaves ImageId at 0 and ImageUrl null.
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvPair in param)
        {
            string key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kvPair.Key as byte[]);
            // Values keep their decoded type here; the image ID is not cast to int in this class.
            SetProperty(key, kvPair.Value);
        }
    }

    /// <summary>
    /// 画像ID
    /// </summary>
    public int ImageId
    {
        get { return this.imageId; }
        set { this.imageId = value; }
    }

    /// <summary>
    /// 画像URL
    /// </summary>
    public string ImageUrl
    {
        get { return this.imageUrl; }
        set { this.imageUrl = value; }
    }

}
