/*
 * Holds one gacha result, a category and a master id, filled from a server map whose byte-array
 * keys are decoded and passed with their values to SetProperty from BaseModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// One card or costume a gacha gave; Category is one of CardCostumeValues.Category.
/// </summary>
[Serializable]
public class GachaResult : BaseModel<GachaResult>
{
    #region Variable
    [SerializeField]
    private int category;
    [SerializeField]
    private int masterId;
    #endregion Variable

    public GachaResult(Dictionary<object, object> param = null)
    {
        // With a null map both Category and MasterId stay 0, which matches neither
        // CardCostumeValues.Category value.
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }

    public int Category
    {
        set { category = value; }
        get { return category; }
    }
    public int MasterId
    {
        set { masterId = value; }
        get { return masterId; }
    }
}
