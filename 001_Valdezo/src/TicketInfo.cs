/*
 * A serializable ticket model with an item id, a name, a count and a flag field. It is populated
 * from a dictionary whose byte-array keys are decoded to strings and handed with their values to
 * SetProperty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valdezo.Utility;

[Serializable]
public class TicketInfo : BaseModel<GachaStatus>
{
    [SerializeField]
    private int ticketItemId;

    [SerializeField]
    private bool isOpenFlag;

    [SerializeField]
    private string ticketName;

    [SerializeField]
    private int ticketCount;

    /// <summary>
    /// A null or empty dictionary sets nothing, so every field keeps its default: ticketName null,
    /// both ints 0 and the flag false.
    /// </summary>
    public TicketInfo(Dictionary<object, object> param = null)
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

    public int TicketItemId
    {
        get{ return this.ticketItemId; }
        set{ this.ticketItemId = value; }
    }

    public string TicketName
    {
        get{ return this.ticketName; }
        set{ this.ticketName = value; }
    }

    public int TicketCount
    {
        get{ return this.ticketCount; }
        set{ this.ticketCount = value; }
    }
}
