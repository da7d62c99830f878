/*
 * Holds the index of the player's last chosen deck, taken from a server map through the same key
 * decoding and SetProperty call used by the other models; a null map leaves DeckIndex at 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// The deck the player last chose.
/// </summary>
[Serializable]
public class DeckDetail : BaseModel<DeckDetail>
{
    #region Variable
    [SerializeField]
    private int deckIndex;
    #endregion Variable

    public DeckDetail(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }

    public int DeckIndex
    {
        set { deckIndex = value; }
        get { return deckIndex; }
    }
}
