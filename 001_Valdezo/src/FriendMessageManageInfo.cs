/*
 * Holds one friend of the message top list; the class declares no fields, and each decoded map key
 * goes with its value to SetProperty from BaseModel, while a null map leaves it empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// One friend in the message top list.
/// </summary>
[Serializable]
public class FriendMessageManageInfo : BaseModel<FriendMessageManageInfo>
{
    public FriendMessageManageInfo(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }
}
