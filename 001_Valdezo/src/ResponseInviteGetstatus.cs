/*
 * Holds the invite code, invite count and registration flag from the invite-status response. Each
 * decoded entry has its key converted from bytes and goes to SetProperty from BaseModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 招待ステータス取得APIレスポンスクラス
/// </summary>
[Serializable]
public class ResponseInviteGetstatus : BaseModel<ResponseInviteGetstatus>
{
    /// <summary>
    /// 招待コード
    /// </summary>
    [SerializeField]
    private string inviteCode;

    /// <summary>
    /// 招待数
    /// </summary>
    [SerializeField]
    private int inviteCount;

    /// <summary>
    /// 被招待登録済み
    /// </summary>
    [SerializeField]
    private int isRegistered;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パラメータ</param>
    public ResponseInviteGetstatus(Dictionary<object, object> param = null)
    {
        // Without a dictionary the code is null and both numbers are 0.
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvPair in param)
        {
            string key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kvPair.Key as byte[]);
            // No value is converted here, so numeric entries reach SetProperty in their decoded
            // type.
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
    /// 招待数 
    /// </summary>
    public int InviteCount
    {
        get { return this.inviteCount; }
        set { this.inviteCount = value; }
    }

    /// <summary>
    /// 被招待登録済み
    /// </summary>
    public int IsRegistered
    {
        // IsRegistered is an int flag, not a bool, so callers compare the number.
        get { return this.isRegistered; }
        set { this.isRegistered = value; }
    }

}
