/*
 * Serializable request payload whose only field is the player's token.
 */
using Valdezo.Const;
using System;

[Serializable]
public class RequestTutorialGachalots
{
    /// <summary>
    /// プレイヤートークン
    /// </summary>
    public string PlayerToken;

}
