/*
 * Holds the web-page button status, title and badge from the web-page end response. The
 * constructor converts each key of the decoded dictionary from bytes and sends the entry to
 * SetProperty from BaseModel without converting any value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ウェブページ終了APIレスポンスクラス
/// </summary>
[Serializable]
public class ResponseHomeWebpageend : BaseModel<ResponseHomeGethomeinfo>
{
    /// <summary>
    /// ウェブページボタン状態
    /// </summary>
    [SerializeField]
    private int webPageButtonStatus;

    /// <summary>
    /// ウェブページボタンタイトル
    /// </summary>
    [SerializeField]
    private string webPageButtonTitle;

    /// <summary>
    /// ウェブページボタンバッジ
    /// </summary>
    [SerializeField]
    private string webPageButtonBadge;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パラメータ</param>
    public ResponseHomeWebpageend(Dictionary<object, object> param = null)
    {
        // With a null param all three fields keep their defaults: status 0, title and badge null.
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvPair in param)
        {
            string key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kvPair.Key as byte[]);
            SetProperty(key, kvPair.Value);
        }
    }

    /// <summary>
    /// ウェブページボタン状態
    /// </summary>
    public int WebPageButtonStatus
    {
        // Status is a plain int; this class gives its values no meaning beyond storing them.
        get { return this.webPageButtonStatus; }
        set { this.webPageButtonStatus = value; }
    }

    /// <summary>
    /// ウェブページボタンタイトル
    /// </summary>
    public string WebPageButtonTitle
    {
        // Title and badge stay as strings, exactly as SetProperty received them.
        get { return this.webPageButtonTitle; }
        set { this.webPageButtonTitle = value; }
    }

    /// <summary>
    /// ウェブページボタンバッジ
    /// </summary>
    public string WebPageButtonBadge
    {
        get { return this.webPageButtonBadge; }
        set { this.webPageButtonBadge = value; }
    }

}
