/*
 * Decodes the tutorial gacha reply. AddCardList and AddCostumeList arrive as arrays of
 * dictionaries and are rebuilt as CardInfo and CostumeInfo lists, while the counts pass through
 * raw. Keys are handled one at a time, so their order in the dictionary does not matter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// The cards and costumes the tutorial gacha gave.
/// </summary>
[Serializable]
public class ResponseTutorialGachalots : BaseModel<ResponseTutorialGachalots>
{
    #region Variable
    /// <summary>
    /// AddCardCount and AddCostumeCount are stored as sent, not computed from the list lengths, so
    /// the two can differ if the server sends them differently.
    /// </summary>
    [SerializeField]
    private int addCardCount;
    [SerializeField]
    private List<CardInfo> addCardList;
    [SerializeField]
    private int addCostumeCount;
    [SerializeField]
    private List<CostumeInfo> addCostumeList;
    #endregion Variable

    public ResponseTutorialGachalots(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            switch (key)
            {
                // Each list branch builds a fresh List and only then hands it to SetProperty, so a
                // partly built list is never passed on.
                case "AddCardList":
                {
                    var list = new List<CardInfo>();
                    // The value must be an object array. Otherwise the as-cast gives null and the
                    // loop throws NullReferenceException.
                    foreach (var d in pair.Value as object[])
                    {
                        // An element that is not a dictionary reaches the CardInfo constructor as
                        // null.
                        list.Add(new CardInfo(d as Dictionary<object, object>));
                    }
                    SetProperty(key, list);
                }
                break;
                case "AddCostumeList":
                {
                    var list = new List<CostumeInfo>();
                    foreach (var d in pair.Value as object[])
                    {
                        list.Add(new CostumeInfo(d as Dictionary<object, object>));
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

    public int AddCardCount
    {
        set { addCardCount = value; }
        get { return addCardCount; }
    }
    public List<CardInfo> AddCardList
    {
        set { addCardList = value; }
        get { return addCardList; }
    }
    public int AddCostumeCount
    {
        set { addCostumeCount = value; }
        get { return addCostumeCount; }
    }
    public List<CostumeInfo> AddCostumeList
    {
        set { addCostumeList = value; }
        get { return addCostumeList; }
    }
}
