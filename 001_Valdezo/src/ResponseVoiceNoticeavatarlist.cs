using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// Answer to voice/noticeavatarlist.
/// </summary>
[Serializable]
public class ResponseVoiceNoticeavatarlist : BaseModel<ResponseVoiceNoticeavatarlist>
{
    public ResponseVoiceNoticeavatarlist(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }
}
