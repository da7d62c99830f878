/*
 * Holds one ranking row decoded from a server reply keyed by byte arrays. Each key is decoded to
 * text and handed, with its raw value, to SetProperty from BaseModel, and the properties expose
 * the stored fields. RankingIndex, Rank and Score are separate fields, and none is computed from
 * another.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// One row of an event ranking.
/// </summary>
[Serializable]
public class RankingPlayerInfo : BaseModel<RankingPlayerInfo>
{
    #region Variable
    /// <summary>
    /// RankingIndex and Rank are kept apart. Both hold what the server sent, so this class never
    /// renumbers or re-sorts rows.
    /// </summary>
    [SerializeField]
    private int rankingIndex;
    [SerializeField]
    private int rank;
    [SerializeField]
    private string playerCode;
    [SerializeField]
    private string nickname;
    [SerializeField]
    private int level;
    [SerializeField]
    private int score;
    /// <summary>
    /// The three support card values describe the card shown for this player, taken as sent.
    /// </summary>
    [SerializeField]
    private int supportCardId;
    [SerializeField]
    private int supportCardLevel;
    [SerializeField]
    private int supportCardNormalSkillLevel;
    #endregion Variable

    /// <summary>
    /// Passing null yields an empty row: strings null, ints zero.
    /// </summary>
    public RankingPlayerInfo(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            // The as-cast yields null for a non-byte-array key.
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }

    public int RankingIndex
    {
        set { rankingIndex = value; }
        get { return rankingIndex; }
    }
    public int Rank
    {
        set { rank = value; }
        get { return rank; }
    }
    public string PlayerCode
    {
        set { playerCode = value; }
        get { return playerCode; }
    }
    public string Nickname
    {
        set { nickname = value; }
        get { return nickname; }
    }
    public int Level
    {
        set { level = value; }
        get { return level; }
    }
    public int Score
    {
        set { score = value; }
        get { return score; }
    }
    public int SupportCardId
    {
        set { supportCardId = value; }
        get { return supportCardId; }
    }
    public int SupportCardLevel
    {
        set { supportCardLevel = value; }
        get { return supportCardLevel; }
    }
    public int SupportCardNormalSkillLevel
    {
        set { supportCardNormalSkillLevel = value; }
        get { return supportCardNormalSkillLevel; }
    }
}
