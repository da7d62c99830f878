/*
 * Holds one page of the gift history tab: the paging counters plus a list of HistoryGiftInfo
 * entries. The constructor walks the decoded map and converts each byte-array key to a string. Any
 * value whose runtime type is object[] is rebuilt into a List<HistoryGiftInfo>, one entry per
 * element, before it goes to SetProperty from BaseModel; other values go to SetProperty unchanged.
 * A null map leaves the counters at 0 and historyGiftList null.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// プレゼント情報
/// </summary>
[Serializable]
public class HistoryGiftTabInfo : BaseModel<HistoryGiftTabInfo>
{
    //タブ
    [UnityEngine.SerializeField]
    private int tab;
    //プレゼント履歴一覧の総数
    [UnityEngine.SerializeField]
    private int totalCount;
    //総ページ数
    [UnityEngine.SerializeField]
    private int totalPage;
    //現在のページ
    [UnityEngine.SerializeField]
    private int currentPage;
    //プレゼント履歴個数
    [UnityEngine.SerializeField]
    private int historyGiftCount;
    //プレゼント履歴情報群
    [UnityEngine.SerializeField]
    private List<HistoryGiftInfo> historyGiftList;


    /// <summary>
    /// コンストラクタ。
    /// </summary>
    public HistoryGiftTabInfo(Dictionary<object, object> param = null) 
    {
        if (param == null)
            return ;

        foreach (KeyValuePair<object,object> pair in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Detection is by type, not by key: an object[] under any key becomes a
            // List<HistoryGiftInfo>, and a null value throws NullReferenceException from GetType.
            if (pair.Value.GetType() == typeof( object[] ))
            {
                List<HistoryGiftInfo> historyGiftList = new List<HistoryGiftInfo>(); 
                foreach ( object item in pair.Value as object[])
                {
                    // A three-element array yields three entries in the same order; an element
                    // that is not a map still adds an entry, built from null and left at its
                    // defaults.
                    historyGiftList.Add ( new HistoryGiftInfo(item as Dictionary<object, object>) );
                }
                SetProperty(key, historyGiftList);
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
    ///プレゼント履歴一覧の総数を取得・設定する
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
    ///プレゼント履歴個数を取得・設定する
    /// </summary>
    public int HistoryGiftCount
    {
        get { return this.historyGiftCount; }
        set { this.historyGiftCount = value; }
    }

  /// <summary>
    ///プレゼント履歴情報群を取得・設定する
    /// </summary>
    public List<HistoryGiftInfo> HistoryGiftList
    {
        get { return this.historyGiftList; }
        set { this.historyGiftList = value; }
    }
}
