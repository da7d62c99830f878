/*
 * Holds one page of a gift tab: the paging counters plus the GiftInfo entries shown on that page.
 * The constructor walks the decoded map, converts each byte-array key to a string and passes the
 * value to SetProperty from BaseModel. Any value whose runtime type is object[] is first rebuilt
 * into a List<GiftInfo>, with one entry per element. A null map leaves the counters at 0 and
 * giftList null.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// プレゼント情報
/// </summary>
[Serializable]
public class GiftTabInfo : BaseModel<GiftTabInfo>
{
    //タブ
    [UnityEngine.SerializeField]
    private int tab;
    //プレゼント一覧の総数
    [UnityEngine.SerializeField]
    private int totalCount;
    //総ページ数
    [UnityEngine.SerializeField]
    private int totalPage;
    //現在のページ
    [UnityEngine.SerializeField]
    private int currentPage;
    //プレゼント個数
    [UnityEngine.SerializeField]
    private int giftCount;
    //プレゼント情報群
    [UnityEngine.SerializeField]
    private List<GiftInfo> giftList;


    /// <summary>
    /// コンストラクタ。
    /// </summary>
    public GiftTabInfo(Dictionary<object, object> param = null) 
    {
        if (param == null)
            return ;

        foreach (KeyValuePair<object,object> pair in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // The list is found by the value's type rather than by its key, so an object[] under
            // any key becomes a List<GiftInfo>; a null value here throws NullReferenceException
            // from GetType.
            if (pair.Value.GetType() == typeof( object[] ))
            {
                List<GiftInfo> giftList = new List<GiftInfo>(); 
                foreach ( object item in pair.Value as object[])
                {
                    // An element that is not a Dictionary<object, object> becomes null through
                    // 'as', and GiftInfo then returns early, so it still adds an entry with
                    // default fields; an empty array gives an empty list.
                    giftList.Add ( new GiftInfo(item as Dictionary<object, object>) );
                }
                SetProperty(key, giftList);
            }
            else
            {
                SetProperty(key, pair.Value);
            }
        }
    } 

  /// <summary>
    ///タブを取得・設定する
    /// </summary>
    public int Tab
    {
        get { return this.tab; }
        set { this.tab = value; }
    }

  /// <summary>
    ///プレゼント一覧の総数を取得・設定する
    /// </summary>
    public int TotalCount
    {
        get { return this.totalCount; }
        set { this.totalCount = value; }
    }

  /// <summary>
    ///総ページ数を取得・設定する
    /// </summary>
    public int TotalPage
    {
        get { return this.totalPage; }
        set { this.totalPage = value; }
    }

  /// <summary>
    ///現在のページを取得・設定する
    /// </summary>
    public int CurrentPage
    {
        get { return this.currentPage; }
        set { this.currentPage = value; }
    }

  /// <summary>
    ///プレゼント個数を取得・設定する
    /// </summary>
    public int GiftCount
    {
        get { return this.giftCount; }
        set { this.giftCount = value; }
    }

  /// <summary>
    ///プレゼント情報群を取得・設定する
    /// </summary>
    public List<GiftInfo> GiftList
    {
        get { return this.giftList; }
        set { this.giftList = value; }
    }
}
