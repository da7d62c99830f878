using UnityEngine;
using System;

/// <summary>
/// Login request body; it sends the player token and the user token together.
/// </summary>
[Serializable]
public class RequestHomeLogin
{
    /// <summary>
    /// プレイヤートークン
    /// </summary>
    public string PlayerToken;

    /// <summary>
    /// ユーザートークン
    /// </summary>
    public string UserToken;
}
