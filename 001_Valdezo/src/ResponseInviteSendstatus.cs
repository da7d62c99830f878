/*
 * Holds the invite code and result number from the invite-status send response; the constructor
 * passes every decoded entry to SetProperty from BaseModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 招待ステータス送信APIレスポンスクラス
/// </summary>
[Serializable]
public class ResponseInviteSendstatus : BaseModel<ResponseInviteSendstatus>
{
    /// <summary>
    /// 招待コード
    /// </summary>
    [SerializeField]
    private string inviteCode;

    /// <summary>
    /// 結果
    /// </summary>
    [SerializeField]
    private int result;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パラメータ</param>
    public ResponseInviteSendstatus(Dictionary<object, object> param = null)
    {
        // The early return on null keeps InviteCode null and Result at 0.
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvPair in param)
        {
            string key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kvPair.Key as byte[]);
            // Values go through unconverted, with one SetProperty call per entry in the
            // dictionary's enumeration order.
            SetProperty(key, kvPair.Value);
        }
    }

    /// <summary>
    /// 招待コード
    /// </summary>
    public string InviteCode
    {
        get { return this.inviteCode; }
        set { this.inviteCode = value; }
    }

    /// <summary>
    /// 結果
    /// </summary>
    public int Result
    {
        // A plain int with no mapping to outcomes in this class.
        get { return this.result; }
        set { this.result = value; }
    }

}
