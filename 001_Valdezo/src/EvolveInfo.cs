/*
 * Wraps an evolution result map: the class declares no fields, and each decoded key goes with its
 * value to SetProperty from BaseModel; a null map does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// The result of a card evolution.
/// </summary>
[Serializable]
public class EvolveInfo : BaseModel<EvolveInfo>
{
    public EvolveInfo(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }
}
