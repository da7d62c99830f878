/*
 * Decodes a story-read reply whose only known nested part is GainItemList. Under that key, each
 * element of the array is built into a RewardItem before SetProperty receives the whole list.
 * Every other key passes through raw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// The rewards for reading a story.
/// </summary>
[Serializable]
public class ResponseStoryNoticestory : BaseModel<ResponseStoryNoticestory>
{
    #region Variable
    [SerializeField]
    private List<RewardItem> gainItemList;
    #endregion Variable

    public ResponseStoryNoticestory(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            switch (key)
            {
                // The key text is matched exactly against the property name, so a change of case
                // would send the array down the default branch unconverted.
                case "GainItemList":
                {
                    var list = new List<RewardItem>();
                    // The value must be an object array. Any other value turns into null through
                    // the as-cast, and the foreach then throws NullReferenceException.
                    foreach (var d in pair.Value as object[])
                    {
                        list.Add(new RewardItem(d as Dictionary<object, object>));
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

    public List<RewardItem> GainItemList
    {
        set { gainItemList = value; }
        get { return gainItemList; }
    }
}
