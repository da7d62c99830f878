/*
 * Decodes the reply to tutorial/setstatus. No fields are declared, and every key, once decoded
 * from bytes, goes raw to SetProperty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// Answer to tutorial/setstatus.
/// </summary>
[Serializable]
public class ResponseTutorialSetstatus : BaseModel<ResponseTutorialSetstatus>
{
    public ResponseTutorialSetstatus(Dictionary<object, object> param = null)
    {
        // A null param leaves the reply empty.
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }
}
