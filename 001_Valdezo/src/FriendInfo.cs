using System;
using System.Collections.Generic;

/// <summary>
/// A friend of the player; the server sends the same fields as for any guest.
/// </summary>
[Serializable]
public class FriendInfo : GuestInfo
{
    public FriendInfo(Dictionary<object, object> param = null) : base(param)
    {
    }
}
