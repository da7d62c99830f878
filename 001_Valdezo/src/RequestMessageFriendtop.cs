using UnityEngine;
using System;
/// <summary>
///============================================================
/// フレンドメッセージトップ取得
///============================================================
/// </summary>
[Serializable]
public class RequestMessageFriendtop
{
    /// <summary>
    /// プレイヤートークン
    /// </summary>
    public string PlayerToken;
}
