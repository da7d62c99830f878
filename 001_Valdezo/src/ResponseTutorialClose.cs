/*
 * Decodes the reply to tutorial/close. The class declares no fields, so each decoded key is passed
 * raw to SetProperty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// Answer to tutorial/close.
/// </summary>
[Serializable]
public class ResponseTutorialClose : BaseModel<ResponseTutorialClose>
{
    public ResponseTutorialClose(Dictionary<object, object> param = null)
    {
        // A null param builds an empty reply.
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }
}
