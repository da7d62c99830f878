/*
 * Holds one event as a serializable record: the constructor walks an unpacked map whose keys
 * arrive as byte arrays, turns each key into a string and hands it with its value to the base
 * model's SetProperty, and every property below only reads or writes its backing field, with no
 * checks or conversion. TransitionUtility reads Id and Type from the open event to pick which
 * event top it fetches and shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// An event as the server sends it; dates stay the server strings.
/// </summary>
[Serializable]
public class ValdezoEvent : BaseModel<ValdezoEvent>
{
    #region Variable
    /// <summary>
    /// Below 1 means no event is open, and TransitionUtility then refuses an "event" link.
    /// </summary>
    [SerializeField]
    private int id;
    /// <summary>
    /// Cast to EventUtility.EventType: Ghost and Soul open their own tops, and any other value
    /// opens the common event top.
    /// </summary>
    [SerializeField]
    private int type;
    [SerializeField]
    private int category;
    /// <summary>
    /// TimeUtility.GetDateTimeFromString reads these date strings and gives EPOCH_TIME for a null,
    /// empty or unreadable one.
    /// </summary>
    [SerializeField]
    private string startDate;
    [SerializeField]
    private string endDate;
    [SerializeField]
    private string rewardStartDate;
    [SerializeField]
    private string rewardEndDate;
    [SerializeField]
    private int displayRanking;
    [SerializeField]
    private int rewardGirlId;
    [SerializeField]
    private int limitLevel;
    [SerializeField]
    private int eventTotalPoint;
    #endregion Variable

    public ValdezoEvent(Dictionary<object, object> param = null)
    {
        // A null map leaves every field at its default: 0 for numbers, null for strings.
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }

    public int Id
    {
        set { id = value; }
        get { return id; }
    }
    public int Type
    {
        set { type = value; }
        get { return type; }
    }
    public int Category
    {
        set { category = value; }
        get { return category; }
    }
    public string StartDate
    {
        set { startDate = value; }
        get { return startDate; }
    }
    public string EndDate
    {
        set { endDate = value; }
        get { return endDate; }
    }
    public string RewardStartDate
    {
        set { rewardStartDate = value; }
        get { return rewardStartDate; }
    }
    public string RewardEndDate
    {
        set { rewardEndDate = value; }
        get { return rewardEndDate; }
    }
    public int DisplayRanking
    {
        set { displayRanking = value; }
        get { return displayRanking; }
    }
    public int RewardGirlId
    {
        set { rewardGirlId = value; }
        get { return rewardGirlId; }
    }
    public int LimitLevel
    {
        set { limitLevel = value; }
        get { return limitLevel; }
    }
    public int EventTotalPoint
    {
        set { eventTotalPoint = value; }
        get { return eventTotalPoint; }
    }
}
