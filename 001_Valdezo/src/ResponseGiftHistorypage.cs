/*
 * Holds one page of gift history: the per-page count, the selected tab and that tab's
 * HistoryGiftTabInfo. The constructor decodes each byte-array key. Only HistoryGiftTabInfo is
 * wrapped in its own type; all other values reach SetProperty from BaseModel as sent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valdezo.Utility;

/// <summary>
/// ResponseGiftHistorypage用モデル
/// </summary>
[Serializable]
public class ResponseGiftHistorypage : BaseModel<ResponseGiftHistorypage>
{
    #region メンバ変数
    [SerializeField]
    private int unit;
    [SerializeField]
    private int tab;
    [SerializeField]
    private HistoryGiftTabInfo historyGiftTabInfo;
    #endregion

    #region プロパティ
    /// <summary>1ページあたりの表示件数を取得設定する</summary>
    public int Unit
    {
        set { unit = value; }
        get { return unit; }
    }
    /// <summary>選択したタブを取得設定する</summary>
    public int Tab
    {
        set { tab = value; }
        get { return tab; }
    }
    /// <summary>贈り物情報を取得設定する</summary>
    public HistoryGiftTabInfo HistoryGiftTabInfo
    {
        set { historyGiftTabInfo = value; }
        get { return historyGiftTabInfo; }
    }
    #endregion

    #region コンストラクタ
    /// <summary>コンストラクタ</summary>
    public ResponseGiftHistorypage(Dictionary<object, object> param = null)
    {
        if (param == null)
        {
            return;
        }
        foreach (var item in param)
        {
            string keyName = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            // Unlike the all-history model, this one routes by key name rather than by value type,
            // so only this key builds a HistoryGiftTabInfo. A non-dictionary value here reaches
            // that constructor as null.
            if (keyName == "HistoryGiftTabInfo")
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
