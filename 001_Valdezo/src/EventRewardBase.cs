using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// An event reward: what is given (type, id, count) at which point total.
/// </summary>
[Serializable]
public class EventRewardBase : BaseModel<EventRewardBase>
{
    #region Variable
    [SerializeField]
    private int rewardId;
    [SerializeField]
    private int rewardType;
    [SerializeField]
    private int rewardCount;
    [SerializeField]
    private int rewardPoint;
    #endregion Variable

    public EventRewardBase(Dictionary<object, object> param = null)
    {
        SetParams(param);
    }

    /// <summary>
    /// Fills the reward from a server map; a null map leaves it empty.
    /// </summary>
    protected void SetParams(Dictionary<object, object> param)
    {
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
    public int RewardCount
    {
        set { rewardCount = value; }
        get { return rewardCount; }
    }
    public int RewardPoint
    {
        set { rewardPoint = value; }
        get { return rewardPoint; }
    }
}
