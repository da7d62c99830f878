using System;
using System.Collections.Generic;

/// <summary>
/// An event point reward a stage play reached.
/// </summary>
[Serializable]
public class EventPointRewardInfo : EventRewardBase
{
    public EventPointRewardInfo(Dictionary<object, object> param = null) : base(param)
    {
    }
}
