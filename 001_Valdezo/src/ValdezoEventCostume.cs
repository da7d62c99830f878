using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// A costume an event shows on its top screen.
/// </summary>
[Serializable]
public class ValdezoEventCostume : BaseModel<ValdezoEventCostume>
{
    public ValdezoEventCostume(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }
}
