/*
 * Holds the gift history response: a per-page count and four tabs of type HistoryGiftTabInfo. The
 * constructor decodes each byte-array key to a name and wraps every dictionary value in a
 * HistoryGiftTabInfo. All other values go to SetProperty from BaseModel as they are.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valdezo.Utility;

/// <summary>
/// ResponseGiftAllhistory用モデル
/// </summary>
[Serializable]
public class ResponseGiftAllhistory : BaseModel<ResponseGiftAllhistory>
{
    #region メンバ変数
    [SerializeField]
    private int unit;
    [SerializeField]
    private HistoryGiftTabInfo historyEveryTabInfo;
    [SerializeField]
    private HistoryGiftTabInfo historyCardTabInfo;
    [SerializeField]
    private HistoryGiftTabInfo historyCostumeTabInfo;
    [SerializeField]
    private HistoryGiftTabInfo historyOtherTabInfo;
    #endregion

    #region プロパティ
    /// <summary>1ページあたりの表示件数を取得・設定</summary>
    public int Unit
    {
        set { unit = value; }
        get { return unit; }
    }
    /// <summary>おまかせタブの情報を取得・設定</summary>
    public HistoryGiftTabInfo HistoryEveryTabInfo
    {
        set { historyEveryTabInfo = value; }
        get { return historyEveryTabInfo; }
    }
    /// <summary>カードタブの情報を取得・設定</summary>
    public HistoryGiftTabInfo HistoryCardTabInfo
    {
        set { historyCardTabInfo = value; }
        get { return historyCardTabInfo; }
    }
    /// <summary>コスチュームタブの情報を取得・設定</summary>
    public HistoryGiftTabInfo HistoryCostumeTabInfo
    {
        set { historyCostumeTabInfo = value; }
        get { return historyCostumeTabInfo; }
    }
    /// <summary>おたからタブの情報を取得・設定</summary>
    public HistoryGiftTabInfo HistoryOtherTabInfo
    {
        set { historyOtherTabInfo = value; }
        get { return historyOtherTabInfo; }
    }
    #endregion

    #region コンストラクタ
    /// <summary>コンストラクタ</summary>
    public ResponseGiftAllhistory(Dictionary<object, object> param = null)
    {
        // With no dictionary, the four tab fields remain null and Unit remains 0.
        if (param == null)
        {
            return;
        }
        foreach (var item in param)
        {
            string keyName = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            // The choice depends on the value's exact runtime type, not on the key: any key whose
            // value is exactly Dictionary<object, object> becomes a HistoryGiftTabInfo, while a
            // number such as the value under Unit goes through unchanged. A subclass of that
            // dictionary type would not match. A null value makes GetType throw
            // NullReferenceException and stops the loop.
            if (item.Value.GetType() == typeof(Dictionary<object, object>))
            {
                HistoryGiftTabInfo historyGiftTabInfo = new HistoryGiftTabInfo(item.Value as Dictionary<object, object>);
                SetProperty(keyName, historyGiftTabInfo);
            }
            else
            {
                // その他は素直にセット
                SetProperty(keyName, item.Value);
            }
        }
    }
    #endregion
}
