using UnityEngine;
using System;
using Valdezo.Const;

/// <summary>
/// Image upload body. It sends the image as a string field, together with its id, content type and
/// extension. The field names are public, so renaming one changes the name that is serialized.
/// </summary>
[Serializable]
public class RequestImageUpload
{
    /// <summary>
    /// プレイヤートークン
    /// </summary>
    public string PlayerToken;

    /// <summary>
    /// 画像ID
    /// </summary>
    public int ImageId;

    /// <summary>
    /// イメージデータ
    /// </summary>
    public string ImageData;

    /// <summary>
    /// コンテントタイプ
    /// </summary>
    public string ContentType;

    /// <summary>
    /// 拡張子
    /// </summary>
    public string Extention;

}
