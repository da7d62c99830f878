/*
 * Holds one gift item with its kind, id and count. Each byte-array key of the decoded map becomes
 * a string through ConvertUtility and goes, with its raw value, to SetProperty from BaseModel.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// プレゼント内容
/// </summary>
[Serializable]
public class GiftItem : BaseModel<GiftItem>
{
    //プレゼント内容情報の種類
    [UnityEngine.SerializeField]
    private int type;
    //プレゼント内容情報のID
    [UnityEngine.SerializeField]
    private int itemId;
    //付与数
    [UnityEngine.SerializeField]
    private int count;


    /// <summary>
    /// コンストラクタ。
    /// </summary>
    public GiftItem(Dictionary<object, object> param = null) 
    {
        // With no map the object stays empty, and its three numbers are all 0.
        if (param == null)
            return ;

        foreach (KeyValuePair<object,object> pair in param)
        {
            // A key that is not a byte array reaches the conversion as null through 'as'.
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    } 

  /// <summary>
    ///プレゼント内容情報の種類を取得・設定する
    /// </summary>
    public int Type
    {
        get { return this.type; }
        set { this.type = value; }
    }

  /// <summary>
    ///プレゼント内容情報のIDを取得・設定する
    /// </summary>
    public int ItemId
    {
        get { return this.itemId; }
        set { this.itemId = value; }
    }

  /// <summary>
    ///付与数を取得・設定する
    /// </summary>
    public int Count
    {
        get { return this.count; }
        set { this.count = value; }
    }
}
