/*
 * Holds one row of LP costs for an event stage, filled from an unpacked map through the base
 * model's SetProperty. It carries an event id and a difficulty beside the single-play cost
 * (needLp), the double-play cost (doubleNeedLp) and doublePlayLevel, and nothing here relates or
 * checks them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// The LP an event stage needs, single and double play.
/// </summary>
[Serializable]
public class ValdezoEventNeedLpList : BaseModel<ValdezoEventNeedLpList>
{
    #region Variable
    [SerializeField]
    private int eventId;
    [SerializeField]
    private int difficulty;
    [SerializeField]
    private int needLp;
    [SerializeField]
    private int doubleNeedLp;
    [SerializeField]
    private int doublePlayLevel;
    #endregion Variable

    public ValdezoEventNeedLpList(Dictionary<object, object> param = null)
    {
        // A null map leaves every cost and level at 0.
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }

    public int EventId
    {
        set { eventId = value; }
        get { return eventId; }
    }
    public int Difficulty
    {
        set { difficulty = value; }
        get { return difficulty; }
    }
    public int NeedLp
    {
        set { needLp = value; }
        get { return needLp; }
    }
    public int DoubleNeedLp
    {
        set { doubleNeedLp = value; }
        get { return doubleNeedLp; }
    }
    public int DoublePlayLevel
    {
        set { doublePlayLevel = value; }
        get { return doublePlayLevel; }
    }
}
