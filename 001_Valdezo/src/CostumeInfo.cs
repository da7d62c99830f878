/*
 * Holds one costume the player owns, filled from a server map and read or changed through plain
 * get/set properties. Each map key comes as a byte array, is turned into a string by
 * ConvertUtility, and is passed with its value to SetProperty from BaseModel in the order the map
 * yields them. Without a map the costume stays at its defaults: 0 for every number and null for
 * PlayerCostumeId.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// A costume the player holds, as the server sends it.
/// </summary>
[Serializable]
public class CostumeInfo : BaseModel<CostumeInfo>
{
    #region Variable
    [SerializeField]
    private string playerCostumeId;
    [SerializeField]
    private int costumeId;
    [SerializeField]
    private int level;
    [SerializeField]
    private int exp;
    [SerializeField]
    private int attack;
    [SerializeField]
    private int stageLp;
    [SerializeField]
    private int blowSkillLevel;
    [SerializeField]
    private int limitLevel;
    [SerializeField]
    private int protectFlg;
    [SerializeField]
    private int sortCostumeId;
    #endregion Variable

    public CostumeInfo(Dictionary<object, object> param = null)
    {
        // A null map is not an error; the object comes back empty, ready to be filled through the
        // setters.
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Every value goes across as decoded, with no list or nested handling, so this class
            // suits flat maps only; a key missing from the map leaves its field at the default.
            SetProperty(key, pair.Value);
        }
    }

    public string PlayerCostumeId
    {
        set { playerCostumeId = value; }
        get { return playerCostumeId; }
    }
    public int CostumeId
    {
        set { costumeId = value; }
        get { return costumeId; }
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
    public int BlowSkillLevel
    {
        set { blowSkillLevel = value; }
        get { return blowSkillLevel; }
    }
    public int LimitLevel
    {
        set { limitLevel = value; }
        get { return limitLevel; }
    }
    public int ProtectFlg
    {
        set { protectFlg = value; }
        get { return protectFlg; }
    }
    public int SortCostumeId
    {
        set { sortCostumeId = value; }
        get { return sortCostumeId; }
    }
}
