/*
 * Decodes the voice/noticeavatarlist reply. The AvatarVoiceList array becomes a list of
 * AvatarVoiceInfo objects, and any other key goes raw to SetProperty. It does the same as the
 * switch-based decoders here, written as an if/else.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// Answer to voice/noticeavatarlist: the player's voices after the notice, as the login gives them.
/// </summary>
[Serializable]
public class ResponseVoiceNoticeavatarlist : BaseModel<ResponseVoiceNoticeavatarlist>
{
    [SerializeField]
    private List<AvatarVoiceInfo> avatarVoiceList;

    public ResponseVoiceNoticeavatarlist(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Only the exact text AvatarVoiceList is converted. Anything else takes the raw
            // branch.
            if (key == "AvatarVoiceList")
            {
                var list = new List<AvatarVoiceInfo>();
                // The value must be an object array. A null from the as-cast makes this loop throw
                // NullReferenceException.
                foreach (object voice in pair.Value as object[])
                {
                    list.Add(new AvatarVoiceInfo(voice as Dictionary<object, object>));
                }
                SetProperty(key, list);
            }
            else
            {
                SetProperty(key, pair.Value);
            }
        }
    }

    public List<AvatarVoiceInfo> AvatarVoiceList
    {
        get { return avatarVoiceList; }
        set { avatarVoiceList = value; }
    }
}
