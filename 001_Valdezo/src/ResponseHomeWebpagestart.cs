/*
 * Carries the page URL and the button status, title and badge from the web-page start response.
 * Its constructor converts each dictionary key from bytes and hands the raw value to SetProperty
 * from BaseModel, so no field is written directly here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ウェブページ開始APIレスポンスクラス
/// </summary>
[Serializable]
public class ResponseHomeWebpagestart : BaseModel<ResponseHomeGethomeinfo>
{

    /// <summary>
    /// ウェブページURL
    /// </summary>
    [SerializeField]
    private string webPageURL;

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
    public ResponseHomeWebpagestart(Dictionary<object, object> param = null)
    {
        // Null input leaves the URL, title and badge null and the status at 0.
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvPair in param)
        {
            // A key that is not a byte array becomes null through the as cast.
            string key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kvPair.Key as byte[]);
            SetProperty(key, kvPair.Value);
        }
    }

    /// <summary>
    /// ウェブページURL
    /// </summary>
    public string WebPageURL
    {
        // The URL is stored as a string, with no format check in this class.
        get { return this.webPageURL; }
        set { this.webPageURL = value; }
    }

    /// <summary>
    /// ウェブページボタン状態
    /// </summary>
    public int WebPageButtonStatus
    {
        get { return this.webPageButtonStatus; }
        set { this.webPageButtonStatus = value; }
    }

    /// <summary>
    /// ウェブページボタンタイトル
    /// </summary>
    public string WebPageButtonTitle
    {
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
