using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// A first-clear reward of a stage and the target and rank that earned it.
/// </summary>
[Serializable]
public class StageFirstRewardItem : RewardItem
{
    #region Variable
    [SerializeField]
    private int target;
    [SerializeField]
    private int rank;
    #endregion Variable

    public StageFirstRewardItem(Dictionary<object, object> param = null) : base(param)
    {
    }

    public int Target
    {
        set { target = value; }
        get { return target; }
    }
    public int Rank
    {
        set { rank = value; }
        get { return rank; }
    }
}
