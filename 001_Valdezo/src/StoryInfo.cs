/*
 * A serializable model pairing a story id with an int status. It is built from a dictionary whose
 * byte-array keys are decoded and passed to SetProperty one entry at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valdezo.Utility;

[Serializable]
public class StoryInfo : BaseModel<StoryInfo>
{
    [SerializeField]
    private int storyId;

    [SerializeField]
    private int status;

    /// <summary>
    /// If no dictionary is given, both fields stay 0.
    /// </summary>
    public StoryInfo(Dictionary<object, object> param = null)
    {
        if (param == null)
        {
            return;
        }

        foreach(var item in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            this.SetProperty(key, item.Value);
        }
    }

    public int StoryId
    {
        get{ return this.storyId; }
        set{ this.storyId = value; }
    }

    public int Status
    {
        get{ return this.status; }
        set{ this.status = value; }
    }
}
