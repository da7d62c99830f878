using UnityEngine;
using System;

/// <summary>
/// Friend message body. PlayerCode is a string field that holds the recipient's player id.
/// </summary>
[Serializable]
public class RequestSendfriendmessage
{
    /// <summary>
    /// プレイヤートークン
    /// </summary>
    public string PlayerToken;

    /// <summary>
    /// プレイヤーID
    /// </summary>
    public string PlayerCode;

    /// <summary>
    /// メッセージテキスト
    /// </summary>
    public string MessageText;
}
