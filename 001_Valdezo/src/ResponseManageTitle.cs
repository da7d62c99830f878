/*
 * Holds title-screen settings: a notice switch with its page URL and its start and end dates, and
 * a request-page switch with its URL. The constructor converts each dictionary key from bytes and
 * hands the raw value to SetProperty from BaseModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// タイトル管理情報取得APIレスポンスクラス
/// </summary>
[Serializable]
public class ResponseManageTitle : BaseModel<ResponseManageTitle>
{
    /// <summary>
    /// お知らせ表示切替
    /// </summary>
    [SerializeField]
    private int noticeEnable;

    /// <summary>
    /// お知らせページURL
    /// </summary>
    [SerializeField]
    private string noticeUrl;

    /// <summary>
    /// お知らせ表示切替日付の開始
    /// </summary>
    [SerializeField]
    private string noticeStartDate;

    /// <summary>
    /// お知らせ表示切替日付の終了
    /// </summary>
    [SerializeField]
    private string noticeEndDate;

    /// <summary>
    /// 申請ページ表示切替
    /// </summary>
    [SerializeField]
    private int requestEnable;

    /// <summary>
    /// 申請ページURL
    /// </summary>
    [SerializeField]
    private string requestUrl;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パラメータ</param>
    public ResponseManageTitle(Dictionary<object, object> param = null)
    {
        // With no dictionary both switches read 0 and every URL and date reads null.
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvPair in param)
        {
            string key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kvPair.Key as byte[]);
            // No conversion happens here; the notice dates stay strings and are never parsed in
            // this class.
            SetProperty(key, kvPair.Value);
        }
    }

    /// <summary>
    /// お知らせ表示切替
    /// </summary>
    public int NoticeEnable
    {
        // NoticeEnable is an int, not a bool, and this class leaves the meaning of its values to
        // callers.
        get { return this.noticeEnable; }
        set { this.noticeEnable = value; }
    }

    /// <summary>
    /// お知らせページURL
    /// </summary>
    public string NoticeUrl
    {
        get { return this.noticeUrl; }
        set { this.noticeUrl = value; }
    }

    /// <summary>
    /// お知らせ表示切替日付の開始
    /// </summary>
    public string NoticeStartDate
    {
        // Start and end dates are separate strings, and nothing here checks that the start comes
        // before the end.
        get { return this.noticeStartDate; }
        set { this.noticeStartDate = value; }
    }

    /// <summary>
    /// お知らせ表示切替日付の終了
    /// </summary>
    public string NoticeEndDate
    {
        get { return this.noticeEndDate; }
        set { this.noticeEndDate = value; }
    }

    /// <summary>
    /// 申請ページ表示切替
    /// </summary>
    public int RequestEnable
    {
        // RequestEnable is stored as an int, like NoticeEnable.
        get { return this.requestEnable; }
        set { this.requestEnable = value; }
    }

    /// <summary>
    /// 申請ページURL
    /// </summary>
    public string RequestUrl
    {
        get { return this.requestUrl; }
        set { this.requestUrl = value; }
    }

}
