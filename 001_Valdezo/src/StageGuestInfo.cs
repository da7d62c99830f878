using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A guest offered for a stage: the guest's profile plus the gacha points the guest brings.
/// </summary>
[Serializable]
public class StageGuestInfo : GuestProfileInfo
{
    [SerializeField]
    private int gachaPoint;

    public StageGuestInfo(Dictionary<object, object> param = null) : base(param)
    {
    }

    public int GachaPoint
    {
        set { gachaPoint = value; }
        get { return gachaPoint; }
    }
}
