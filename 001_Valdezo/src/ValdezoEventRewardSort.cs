/*
 * Holds one event reward with its type and the first attack and stage LP maxima. The row is filled
 * from an unpacked map, each byte-array key converted to a string and passed with its value to the
 * base model's SetProperty, and its properties only get or set fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// An event reward with the first stats its costume shows.
/// </summary>
[Serializable]
public class ValdezoEventRewardSort : BaseModel<ValdezoEventRewardSort>
{
    #region Variable
    [SerializeField]
    private int rewardId;
    [SerializeField]
    private int rewardType;
    [SerializeField]
    private int firstAttackMax;
    [SerializeField]
    private int firstStageLpMax;
    #endregion Variable

    public ValdezoEventRewardSort(Dictionary<object, object> param = null)
    {
        // With a null map all four values stay 0.
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }

    public int RewardId
    {
        set { rewardId = value; }
        get { return rewardId; }
    }
    public int RewardType
    {
        set { rewardType = value; }
        get { return rewardType; }
    }
    public int FirstAttackMax
    {
        set { firstAttackMax = value; }
        get { return firstAttackMax; }
    }
    public int FirstStageLpMax
    {
        set { firstStageLpMax = value; }
        get { return firstStageLpMax; }
    }
}
