using UnityEngine;
using System;

/// <summary>
/// Request body that sends an invite code along with the player token.
/// </summary>
[Serializable]
public class RequestInviteSendstatus
{
    /// <summary>
    /// プレイヤートークン
    /// </summary>
    public string PlayerToken;

    /// <summary>
    /// 招待コード
    /// </summary>
    public string InviteCode;
}
