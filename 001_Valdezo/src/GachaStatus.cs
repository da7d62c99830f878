/*
 * Holds one gacha on offer as the server sends it: prices, flags, descriptions, the open period,
 * ticket data and the lists of script ids, series texture ids and series. The constructor walks
 * the map once, decoding each byte-array key to a string. Three keys hold arrays and are rebuilt
 * into typed lists before being stored; all other values go straight to SetProperty from
 * BaseModel. ScriptIdCount is stored as sent and is not derived from ScriptIdList here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// A gacha on offer; dates are unix times.
/// </summary>
[Serializable]
public class GachaStatus : BaseModel<GachaStatus>
{
    #region Variable
    [SerializeField]
    private int gachaId;
    [SerializeField]
    private int type;
    [SerializeField]
    private int eventFlag;
    [SerializeField]
    private int limitType;
    [SerializeField]
    private int cost1;
    [SerializeField]
    private int cost11;
    [SerializeField]
    private int dailyCost;
    [SerializeField]
    private bool dailyOpenFlag;
    [SerializeField]
    private int alterDisplay;
    [SerializeField]
    private string description;
    [SerializeField]
    private string description11;
    [SerializeField]
    private string descriptionFirst;
    [SerializeField]
    private string descriptionUrl;
    [SerializeField]
    private int freeChance;
    [SerializeField]
    private string backGroundFileName;
    [SerializeField]
    private int startDate;
    [SerializeField]
    private int endDate;
    [SerializeField]
    private int ticketItemId;
    [SerializeField]
    private int ticketPlatform;
    [SerializeField]
    private bool isTicketGacha11Flag;
    [SerializeField]
    private int scriptIdCount;
    [SerializeField]
    private List<int> scriptIdList;
    [SerializeField]
    private List<int> seriesTexIdList;
    [SerializeField]
    private List<SeriesInfo> seriesInfoList;
    #endregion Variable

    public GachaStatus(Dictionary<object, object> param = null)
    {
        // A null map leaves all numbers at 0, the flags false and the strings and the three lists
        // null.
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Only the three array keys are matched by name; any other key, the bool flags
            // included, takes the default branch unchanged.
            switch (key)
            {
                case "ScriptIdList":
                {
                    var list = new List<int>();
                    // Expects an object array; any other value becomes null through the as cast
                    // and makes the loop throw.
                    foreach (var d in pair.Value as object[])
                    {
                        // Convert.ToInt32 accepts any boxed integer width the decoder yields, such
                        // as a byte 5 or a long 5, and gives 5; a value outside the int range
                        // throws an OverflowException.
                        list.Add(Convert.ToInt32(d));
                    }
                    SetProperty(key, list);
                }
                break;
                case "SeriesTexIdList":
                {
                    var list = new List<int>();
                    // Built like ScriptIdList, keeping the server's element order.
                    foreach (var d in pair.Value as object[])
                    {
                        list.Add(Convert.ToInt32(d));
                    }
                    SetProperty(key, list);
                }
                break;
                case "SeriesInfoList":
                {
                    var list = new List<SeriesInfo>();
                    foreach (var d in pair.Value as object[])
                    {
                        // Each element is cast to a map and turned into its own SeriesInfo; an
                        // element that is not a map reaches the SeriesInfo constructor as null.
                        list.Add(new SeriesInfo(d as Dictionary<object, object>));
                    }
                    SetProperty(key, list);
                }
                break;
                default:
                    // Raw values pass through without conversion, so each must already fit the
                    // field it is meant for.
                    SetProperty(key, pair.Value);
                    break;
            }
        }
    }

    public int GachaId
    {
        set { gachaId = value; }
        get { return gachaId; }
    }
    public int Type
    {
        set { type = value; }
        get { return type; }
    }
    public int EventFlag
    {
        set { eventFlag = value; }
        get { return eventFlag; }
    }
    public int LimitType
    {
        set { limitType = value; }
        get { return limitType; }
    }
    public int Cost1
    {
        set { cost1 = value; }
        get { return cost1; }
    }
    public int Cost11
    {
        set { cost11 = value; }
        get { return cost11; }
    }
    public int DailyCost
    {
        set { dailyCost = value; }
        get { return dailyCost; }
    }
    public bool DailyOpenFlag
    {
        set { dailyOpenFlag = value; }
        get { return dailyOpenFlag; }
    }
    public int AlterDisplay
    {
        set { alterDisplay = value; }
        get { return alterDisplay; }
    }
    public string Description
    {
        set { description = value; }
        get { return description; }
    }
    public string Description11
    {
        set { description11 = value; }
        get { return description11; }
    }
    public string DescriptionFirst
    {
        set { descriptionFirst = value; }
        get { return descriptionFirst; }
    }
    public string DescriptionUrl
    {
        set { descriptionUrl = value; }
        get { return descriptionUrl; }
    }
    public int FreeChance
    {
        set { freeChance = value; }
        get { return freeChance; }
    }
    public string BackGroundFileName
    {
        set { backGroundFileName = value; }
        get { return backGroundFileName; }
    }
    public int StartDate
    {
        set { startDate = value; }
        get { return startDate; }
    }
    public int EndDate
    {
        set { endDate = value; }
        get { return endDate; }
    }
    public int TicketItemId
    {
        set { ticketItemId = value; }
        get { return ticketItemId; }
    }
    public int TicketPlatform
    {
        set { ticketPlatform = value; }
        get { return ticketPlatform; }
    }
    public bool IsTicketGacha11Flag
    {
        set { isTicketGacha11Flag = value; }
        get { return isTicketGacha11Flag; }
    }
    /// <summary>
    /// Kept apart from ScriptIdList and never checked against its length here.
    /// </summary>
    public int ScriptIdCount
    {
        set { scriptIdCount = value; }
        get { return scriptIdCount; }
    }
    public List<int> ScriptIdList
    {
        set { scriptIdList = value; }
        get { return scriptIdList; }
    }
    public List<int> SeriesTexIdList
    {
        set { seriesTexIdList = value; }
        get { return seriesTexIdList; }
    }
    /// <summary>
    /// Null unless the map carried SeriesInfoList; an empty array gives an empty list instead.
    /// </summary>
    public List<SeriesInfo> SeriesInfoList
    {
        set { seriesInfoList = value; }
        get { return seriesInfoList; }
    }
}
