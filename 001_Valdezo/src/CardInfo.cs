/*
 * Holds one card the player owns, filled from a server map and read or changed through plain
 * get/set properties. The constructor walks the map once: each key comes as a byte array, is
 * turned into a string by ConvertUtility, and is passed with its raw value to SetProperty
 * inherited from BaseModel. With no map, every field keeps its default: 0 for the numbers and null
 * for PlayerCardId.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// A card the player holds, as the server sends it.
/// </summary>
[Serializable]
public class CardInfo : BaseModel<CardInfo>
{
    #region Variable
    [SerializeField]
    private string playerCardId;
    [SerializeField]
    private int cardId;
    [SerializeField]
    private int level;
    [SerializeField]
    private int exp;
    [SerializeField]
    private int attack;
    [SerializeField]
    private int stageLp;
    [SerializeField]
    private int normalSkillLevel;
    [SerializeField]
    private int friendly;
    [SerializeField]
    private int protectFlg;
    [SerializeField]
    private int sortCardId;
    #endregion Variable

    public CardInfo(Dictionary<object, object> param = null)
    {
        // A null map leaves the card empty instead of failing; callers can build a blank card and
        // fill it through the setters.
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Only keys present in the map are handed on, so a field whose key the server leaves
            // out keeps its default.
            SetProperty(key, pair.Value);
        }
    }

    public string PlayerCardId
    {
        set { playerCardId = value; }
        get { return playerCardId; }
    }
    public int CardId
    {
        set { cardId = value; }
        get { return cardId; }
    }
    public int Level
    {
        set { level = value; }
        get { return level; }
    }
    public int Exp
    {
        set { exp = value; }
        get { return exp; }
    }
    public int Attack
    {
        set { attack = value; }
        get { return attack; }
    }
    public int StageLp
    {
        set { stageLp = value; }
        get { return stageLp; }
    }
    public int NormalSkillLevel
    {
        set { normalSkillLevel = value; }
        get { return normalSkillLevel; }
    }
    public int Friendly
    {
        set { friendly = value; }
        get { return friendly; }
    }
    public int ProtectFlg
    {
        set { protectFlg = value; }
        get { return protectFlg; }
    }
    public int SortCardId
    {
        set { sortCardId = value; }
        get { return sortCardId; }
    }
}
