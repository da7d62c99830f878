/*
 * Holds what a costume power-up raised, read from an unpacked map: each key is turned from bytes
 * into a name and handed with its value to SetProperty, which BaseModel provides.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// What a costume power-up raised.
/// </summary>
[Serializable]
public class UpgradeInfo : BaseModel<UpgradeInfo>
{
    #region Variable
    [SerializeField]
    private int bigSuccessFlg;
    [SerializeField]
    private int totalExp;
    [SerializeField]
    private int roseLevel;
    [SerializeField]
    private int roseAttack;
    [SerializeField]
    private int roseStageLp;
    [SerializeField]
    private int roseSkillLevel;
    #endregion Variable

    public UpgradeInfo(Dictionary<object, object> param = null)
    {
        // With no map, every field keeps its default of 0.
        if (param == null) return;
        foreach (var pair in param)
        {
            // Only byte-array keys are converted; a key of any other type reaches the conversion
            // as null, unlike StatusServer, which also takes string keys.
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }

    public int BigSuccessFlg
    {
        set { bigSuccessFlg = value; }
        get { return bigSuccessFlg; }
    }
    public int TotalExp
    {
        set { totalExp = value; }
        get { return totalExp; }
    }
    public int RoseLevel
    {
        set { roseLevel = value; }
        get { return roseLevel; }
    }
    public int RoseAttack
    {
        set { roseAttack = value; }
        get { return roseAttack; }
    }
    public int RoseStageLp
    {
        set { roseStageLp = value; }
        get { return roseStageLp; }
    }
    public int RoseSkillLevel
    {
        set { roseSkillLevel = value; }
        get { return roseSkillLevel; }
    }
}
