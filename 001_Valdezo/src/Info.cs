/*
 * Holds the status block of a server response: status, code, server time, message, error text and
 * a response id. The constructor converts each byte-array key of the decoded map to a string and
 * passes it, with the raw value, to SetProperty from BaseModel. Apart from Time, the properties
 * have private setters, so code outside this class can read these values but not change them.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// サーバーレスポンスのステータス情報
/// </summary>
[Serializable]
public class Info : BaseModel<Info>
{
    //ステータス（例外発生時エラー扱い）
    [UnityEngine.SerializeField]
    private int status;
    //コード（各処理の成功／失敗）
    [UnityEngine.SerializeField]
    private int code;
    //サーバー時刻
    [UnityEngine.SerializeField]
    private int time;
    //メッセージ(A)
    [UnityEngine.SerializeField]
    private string message;
    //エラーメッセージ（Status=1、Code=0の場合値あり）
    [UnityEngine.SerializeField]
    private string mutter;
    //サーバレスポンスID（サポート対応に使用します)
    [UnityEngine.SerializeField]
    private int responseId;


    /// <summary>
    /// コンストラクタ。
    /// </summary>
    public Info(Dictionary<object, object> param = null) 
    {
        // With no map, the block reads as status 0 and code 0, with null message and error text.
        if (param == null)
            return ;

        foreach (KeyValuePair<object,object> pair in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    } 

  /// <summary>
    ///ステータス（例外発生時エラー扱い）を取得する
    /// </summary>
    public int Status
    {
        get { return this.status; }
        private set { this.status = value; }
    }

  /// <summary>
    ///コード（各処理の成功／失敗）を取得する
    /// </summary>
    public int Code
    {
        get { return this.code; }
        private set { this.code = value; }
    }

  /// <summary>
    ///サーバー時刻を取得・設定する
    /// </summary>
    public int Time
    {
        // Only Time has a public setter, so outside code may overwrite the server time after
        // parsing.
        get { return this.time; }
        set { this.time = value; }
    }

  /// <summary>
    ///メッセージ(A)を取得する
    /// </summary>
    public string Message
    {
        get { return this.message; }
        private set { this.message = value; }
    }

  /// <summary>
    ///エラーメッセージ（Status=1、Code=0の場合値あり）を取得する
    /// </summary>
    public string Mutter
    {
        get { return this.mutter; }
        private set { this.mutter = value; }
    }

  /// <summary>
    ///サーバレスポンスID（サポート対応に使用します)を取得する
    /// </summary>
    public int ResponseId
    {
        get { return this.responseId; }
        private set { this.responseId = value; }
    }
}
