/*
 * Holds the soul points one stage play added and the total after it, copied from a server map
 * whose decoded keys and values go to SetProperty from BaseModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// The soul points a stage play added.
/// </summary>
[Serializable]
public class EventSoulDataInfo : BaseModel<EventSoulDataInfo>
{
    #region Variable
    [SerializeField]
    private int addSoulPoint;
    [SerializeField]
    private int totalSoulPoint;
    #endregion Variable

    public EventSoulDataInfo(Dictionary<object, object> param = null)
    {
        // A null map leaves both AddSoulPoint and TotalSoulPoint at 0.
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }

    public int AddSoulPoint
    {
        set { addSoulPoint = value; }
        get { return addSoulPoint; }
    }
    public int TotalSoulPoint
    {
        set { totalSoulPoint = value; }
        get { return totalSoulPoint; }
    }
}
