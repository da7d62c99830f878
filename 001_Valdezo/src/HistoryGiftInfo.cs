/*
 * Holds one entry of the gift history list. It has the same shape as GiftInfo, except that it
 * records a receipt time in place of a receipt period. The constructor turns each byte-array key
 * of the decoded map into a string with ConvertUtility and passes it, with the raw value, to
 * SetProperty from BaseModel. A null map leaves every field at its default.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// プレゼント内容
/// </summary>
[Serializable]
public class HistoryGiftInfo : BaseModel<HistoryGiftInfo>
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
    //受け取り日時
    [UnityEngine.SerializeField]
    private int receiptTime;
    //メッセージ
    [UnityEngine.SerializeField]
    private string message;


    /// <summary>
    /// コンストラクタ。
    /// </summary>
    public HistoryGiftInfo(Dictionary<object, object> param = null) 
    {
        // HistoryGiftTabInfo passes null for any list element that is not a Dictionary<object,
        // object>, which yields an entry whose strings are null and whose numbers are 0.
        if (param == null)
            return ;

        foreach (KeyValuePair<object,object> pair in param)
        {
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
    ///受け取り日時を取得・設定する
    /// </summary>
    public int ReceiptTime
    {
        // Held as an int like SendTime; this class does not convert it to a date.
        get { return this.receiptTime; }
        set { this.receiptTime = value; }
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
