/*
 * Decodes the list of newly unlocked card voices. CardVoiceList is rebuilt from an array of
 * dictionaries into CardVoiceInfo objects, and every other key passes to SetProperty untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// The card voices newly unlocked.
/// </summary>
[Serializable]
public class ResponseVoiceNoticecardlist : BaseModel<ResponseVoiceNoticecardlist>
{
    #region Variable
    [SerializeField]
    private List<CardVoiceInfo> cardVoiceList;
    #endregion Variable

    public ResponseVoiceNoticecardlist(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            switch (key)
            {
                // An exact, case-sensitive match on the property name selects the list conversion.
                case "CardVoiceList":
                {
                    var list = new List<CardVoiceInfo>();
                    // An array is required. Any other value becomes null and makes the foreach
                    // throw NullReferenceException.
                    foreach (var d in pair.Value as object[])
                    {
                        // A non-dictionary element reaches CardVoiceInfo as null.
                        list.Add(new CardVoiceInfo(d as Dictionary<object, object>));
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

    public List<CardVoiceInfo> CardVoiceList
    {
        set { cardVoiceList = value; }
        get { return cardVoiceList; }
    }
}
