/*
 * Holds one page of a single gift tab: sort order, per-page count, the selected tab and its
 * GiftTabInfo. The constructor decodes byte-array keys to names, wraps the GiftTabInfo value and
 * passes the rest to SetProperty from BaseModel unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valdezo.Utility;

/// <summary>
/// ResponseGiftTabpage用モデル
/// </summary>
[Serializable]
public class ResponseGiftTabpage : BaseModel<ResponseGiftTabpage>
{
    #region メンバ変数
    [SerializeField]
    private int sortOrder;
    [SerializeField]
    private int unit;
    [SerializeField]
    private int tab;
    [SerializeField]
    private GiftTabInfo giftTabInfo;
    #endregion

    #region プロパティ
    /// <summary>並び順を取得設定する</summary>
    public int SortOrder
    {
        set { sortOrder = value; }
        get { return sortOrder; }
    }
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
    /// <summary> ギフト情報を取得設定する</summary>
    public GiftTabInfo GiftTabInfo
    {
        set { giftTabInfo = value; }
        get { return giftTabInfo; }
    }
    #endregion

    #region コンストラクタ
    /// <summary>コンストラクタ</summary>
    public ResponseGiftTabpage(Dictionary<object, object> param = null)
    {
        // With no dictionary, Tab, Unit and SortOrder stay 0 and GiftTabInfo stays null.
        if (param == null)
        {
            return;
        }
        foreach (var item in param)
        {
            string keyName = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            // Matching is by exact, case-sensitive key name; for example, a key that decodes to
            // giftTabInfo would skip this branch and be passed on raw.
            if (keyName == "GiftTabInfo")
            {
                // Keyがギフトタブ情報だったら
                GiftTabInfo giftTabInfo = new GiftTabInfo(item.Value as Dictionary<object, object>);
                SetProperty(keyName, giftTabInfo);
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
