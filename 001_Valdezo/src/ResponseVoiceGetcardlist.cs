/*
 * Decodes the list of unlocked card voices grouped by card group. The CardGroupVoiceList array is
 * rebuilt element by element into CardGroupVoiceInfo objects before SetProperty receives it. Other
 * keys are passed on raw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// The card voices the player has unlocked, by card group.
/// </summary>
[Serializable]
public class ResponseVoiceGetcardlist : BaseModel<ResponseVoiceGetcardlist>
{
    #region Variable
    [SerializeField]
    private List<CardGroupVoiceInfo> cardGroupVoiceList;
    #endregion Variable

    public ResponseVoiceGetcardlist(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            switch (key)
            {
                // The match is exact and case-sensitive, and it must equal the property name for
                // the list to be converted.
                case "CardGroupVoiceList":
                {
                    var list = new List<CardGroupVoiceInfo>();
                    // An array is required here. A non-array value becomes null and makes the
                    // foreach throw NullReferenceException.
                    foreach (var d in pair.Value as object[])
                    {
                        // Each group element is turned into its own CardGroupVoiceInfo. A
                        // non-dictionary element arrives there as null.
                        list.Add(new CardGroupVoiceInfo(d as Dictionary<object, object>));
                    }
                    SetProperty(key, list);
                }
                break;
                default:
                    SetProperty(key, pair.Value);
                    break;
            }
        }
    }

    public List<CardGroupVoiceInfo> CardGroupVoiceList
    {
        set { cardGroupVoiceList = value; }
        get { return cardGroupVoiceList; }
    }
}
