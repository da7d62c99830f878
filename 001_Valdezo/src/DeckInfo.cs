/*
 * Holds one unit as the server sends it: its id, index, name, avatar, the ordered list of card ids
 * and the head, body and foot costume ids. The constructor decodes each byte-array key to a string
 * and passes most values straight to SetProperty from BaseModel. The card id list is the only
 * value rebuilt first, because it arrives as an array of byte arrays and is stored as a list of
 * strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// One unit: its girls in order and the costumes of its center girl.
/// </summary>
[Serializable]
public class DeckInfo : BaseModel<DeckInfo>
{
    #region Variable
    [SerializeField]
    private string playerDeckId;
    [SerializeField]
    private int deckIndex;
    [SerializeField]
    private string name;
    [SerializeField]
    private string playerAvatarId;
    [SerializeField]
    private List<string> playerCardIdList;
    [SerializeField]
    private string headPlayerCostumeId;
    [SerializeField]
    private string bodyPlayerCostumeId;
    [SerializeField]
    private string footPlayerCostumeId;
    #endregion Variable

    public DeckInfo(Dictionary<object, object> param = null)
    {
        // A null map leaves every id null, DeckIndex 0 and PlayerCardIdList null, not an empty
        // list.
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Picks the one key that needs conversion before storing; every other key takes the
            // default branch.
            switch (key)
            {
                case "PlayerCardIdList":
                {
                    var list = new List<string>();
                    // Expects an object array; a value of any other type becomes null through the
                    // as cast and makes the loop throw.
                    foreach (var d in pair.Value as object[])
                    {
                        // Decodes each element the same way as the keys, keeping the server's
                        // order, so an array of three byte arrays becomes a list of three strings
                        // in that order.
                        list.Add(ConvertUtility.ConvertByteToStringEncode(d as byte[]));
                    }
                    SetProperty(key, list);
                }
                break;
                default:
                    // Strings such as Name and the costume ids are passed on as they came from the
                    // map, without the byte-array decoding used for the card ids.
                    SetProperty(key, pair.Value);
                    break;
            }
        }
    }

    public string PlayerDeckId
    {
        set { playerDeckId = value; }
        get { return playerDeckId; }
    }
    public int DeckIndex
    {
        set { deckIndex = value; }
        get { return deckIndex; }
    }
    public string Name
    {
        set { name = value; }
        get { return name; }
    }
    public string PlayerAvatarId
    {
        set { playerAvatarId = value; }
        get { return playerAvatarId; }
    }
    public List<string> PlayerCardIdList
    {
        set { playerCardIdList = value; }
        get { return playerCardIdList; }
    }
    public string HeadPlayerCostumeId
    {
        set { headPlayerCostumeId = value; }
        get { return headPlayerCostumeId; }
    }
    public string BodyPlayerCostumeId
    {
        set { bodyPlayerCostumeId = value; }
        get { return bodyPlayerCostumeId; }
    }
    public string FootPlayerCostumeId
    {
        set { footPlayerCostumeId = value; }
        get { return footPlayerCostumeId; }
    }
}
