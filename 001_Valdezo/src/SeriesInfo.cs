/*
 * Holds the special costume data of one gacha series, decoded from a byte-keyed server dictionary.
 * Each key is decoded to text and passed raw to SetProperty, and the three properties return the
 * stored values unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// The special costume of one gacha series.
/// </summary>
[Serializable]
public class SeriesInfo : BaseModel<SeriesInfo>
{
    #region Variable
    [SerializeField]
    private int costumeSpType;
    [SerializeField]
    private string costumeSpDescription;
    /// <summary>
    /// The field and property keep the spelling CostumeSpResouceId. A server key must match it
    /// exactly.
    /// </summary>
    [SerializeField]
    private int costumeSpResouceId;
    #endregion Variable

    /// <summary>
    /// A null param leaves the type and resource id at zero and the description null.
    /// </summary>
    public SeriesInfo(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            // A non-byte-array key becomes null through the as-cast before decoding.
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }

    public int CostumeSpType
    {
        set { costumeSpType = value; }
        get { return costumeSpType; }
    }
    public string CostumeSpDescription
    {
        set { costumeSpDescription = value; }
        get { return costumeSpDescription; }
    }
    public int CostumeSpResouceId
    {
        set { costumeSpResouceId = value; }
        get { return costumeSpResouceId; }
    }
}
