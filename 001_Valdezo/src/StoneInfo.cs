/*
 * Holds a stone count and three separate int balances as a serializable model. The constructor
 * decodes each byte-array key of the given dictionary to a string and passes it with its value to
 * SetProperty, so fields are matched by key and not by position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valdezo.Utility;

[Serializable]
public class StoneInfo : BaseModel<StoneInfo>
{
    [SerializeField]
    private int stoneCount;

    [SerializeField]
    private int paidBalance;

    [SerializeField]
    private int earnedBalance;

    [SerializeField]
    private int additionalBalance;

    public StoneInfo(Dictionary<object, object> param = null)
    {
        if (param == null)
        {
            return;
        }

        // Entries are applied in the dictionary's enumeration order, and the as cast turns any key
        // that is not a byte[] into null before it reaches the converter.
        foreach(var item in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            this.SetProperty(key, item.Value);
        }
    }

    public int StoneCount
    {
        get{ return this.stoneCount; }
        set{ this.stoneCount = value; }
    }

    public int PaidBalance
    {
        get{ return this.paidBalance; }
        set{ this.paidBalance = value; }
    }

    public int EarnedBalance
    {
        get{ return this.earnedBalance; }
        set{ this.earnedBalance = value; }
    }

    public int AdditionalBalance
    {
        get{ return this.additionalBalance; }
        set{ this.additionalBalance = value; }
    }
}
