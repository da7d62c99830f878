using UnityEngine;
using System;

/// <summary>
/// Request body for the stone balance; it sends the player token and the user token.
/// </summary>
[Serializable]
public class RequestPurchaseGetstone
{
    /// <summary>
    /// プレイヤートークン
    /// </summary>
    public string PlayerToken;

    /// <summary>
    /// ユーザトークン
    /// </summary>
    public string UserToken;
}
