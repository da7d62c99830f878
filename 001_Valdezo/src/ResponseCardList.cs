/*
 * Builds a card list response from a decoded server dictionary, converting any array value into a
 * list of CardInfo and passing everything else to BaseModel.SetProperty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Utility;

[Serializable]
public class ResponseCardList : BaseModel<ResponseCardList>
{
    [SerializeField]
    private int cardCount;

    [SerializeField]
    private	List<CardInfo> cardList;

    public ResponseCardList(Dictionary<object, object> param = null)
    {
        if (param == null) {
            return;
        }
        foreach (KeyValuePair<object, object> pair in param) {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Every array becomes a List<CardInfo> whatever its key, so only the CardList property
            // can take it; GetType throws on a null value.
            if (pair.Value.GetType() == typeof(object[])) {
                List<CardInfo> list = new List<CardInfo>();
                foreach (object item in pair.Value as object[]) {
                    list.Add(new CardInfo(item as Dictionary<object, object>));
                }
                SetProperty(key, list);
            } else {
                // CardCount is coerced to int and kept as sent.
                SetProperty(key, pair.Value);
            }
        }
    }

    #region property
	public int CardCount {
		get {
			return cardCount;
		}
		set {
			cardCount = value;
		}
	}

	public List<CardInfo> CardList {
		get {
			return cardList;
		}
		set {
			cardList = value;
		}
	}
    #endregion
}
