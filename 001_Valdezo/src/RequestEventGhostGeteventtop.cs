/*
 * Serializable request payload whose only field is the player's token.
 */
using UnityEngine;
using System;

[Serializable]
public class RequestEventGhostGeteventtop
{
    /// <summary>
    /// プレイヤートークン
    /// </summary>
    public string PlayerToken;
}
