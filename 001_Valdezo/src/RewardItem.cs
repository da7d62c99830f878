using System;
using System.Collections.Generic;

/// <summary>
/// A reward given for play; the server sends the same type, id and count as for a gift.
/// </summary>
[Serializable]
public class RewardItem : GiftItem
{
    public RewardItem(Dictionary<object, object> param = null) : base(param)
    {
    }
}
