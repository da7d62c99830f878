/*
 * Holds one gift entry built from a decoded server map. The constructor turns each byte-array key
 * into a string with ConvertUtility and passes it, with its raw value, to SetProperty from
 * BaseModel. The properties then read and write the matching private fields. A null map leaves
 * every field at its default, so strings stay null and numbers stay 0.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// プレゼント内容
/// </summary>
[Serializable]
public class GiftInfo : BaseModel<GiftInfo>
{
    //プレゼントID
    [UnityEngine.SerializeField]
    private string playerGiftId;
    //タイプ
    [UnityEngine.SerializeField]
    private int type;
    //アイテムID
    [UnityEngine.SerializeField]
    private int itemId;
    //付与数
    [UnityEngine.SerializeField]
    private int count;
    //送信時間
    [UnityEngine.SerializeField]
    private int sendTime;
    //受取可能日数
    [UnityEngine.SerializeField]
    private int receiptPeriod;
    //メッセージ
    [UnityEngine.SerializeField]
    private string message;


    /// <summary>
    /// コンストラクタ。
    /// </summary>
    public GiftInfo(Dictionary<object, object> param = null) 
    {
        // GiftTabInfo passes null here for any list element that is not a Dictionary<object,
        // object>, so such an entry keeps every field at its default.
        if (param == null)
            return ;

        foreach (KeyValuePair<object,object> pair in param)
        {
            // The key arrives as a byte array; the 'as' cast yields null for a key of any other
            // type, and that null goes to the conversion as it is.
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    } 

  /// <summary>
    ///プレゼントIDを取得・設定する
    /// </summary>
    public string PlayerGiftId
    {
        get { return this.playerGiftId; }
        set { this.playerGiftId = value; }
    }

  /// <summary>
    ///タイプを取得・設定する
    /// </summary>
    public int Type
    {
        get { return this.type; }
        set { this.type = value; }
    }

  /// <summary>
    ///アイテムIDを取得・設定する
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

  /// <summary>
    ///送信時間を取得・設定する
    /// </summary>
    public int SendTime
    {
        get { return this.sendTime; }
        set { this.sendTime = value; }
    }

  /// <summary>
    ///受取可能日数を取得・設定する
    /// </summary>
    public int ReceiptPeriod
    {
        get { return this.receiptPeriod; }
        set { this.receiptPeriod = value; }
    }

  /// <summary>
    ///メッセージを取得・設定する
    /// </summary>
    public string Message
    {
        get { return this.message; }
        set { this.message = value; }
    }
}
