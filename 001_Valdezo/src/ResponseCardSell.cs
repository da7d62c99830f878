/*
 * Builds a card sale response from a decoded server dictionary, turning any array value into a
 * list of decoded strings and the PlayerInfo dictionary into a PlayerInfo, and passing other
 * values to BaseModel.SetProperty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Utility;

[Serializable]
public class ResponseCardSell : BaseModel<ResponseCardSell>
{
    [SerializeField]
    private int roseGalCount;

    [SerializeField]
    private PlayerInfo playerInfo;

    [SerializeField]
    private	List<string> deletedPlayerCardList;

    public ResponseCardSell(Dictionary<object, object> param = null)
    {
        if (param == null) {
            return;
        }
        foreach (KeyValuePair<object, object> pair in param) {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // The array test runs before the key checks, so any array, whatever its key, becomes a
            // List<string>; only DeletedPlayerCardList can accept it.
            if (pair.Value.GetType() == typeof(object[])) {
                List<string> list = new List<string>();
                foreach (object item in pair.Value as object[]) {
                    // Each element is expected to be a byte array holding one player card ID.
                    list.Add(ConvertUtility.ConvertByteToStringEncode(item as byte[]));
                }
                SetProperty(key, list);
            } else if (key == "PlayerInfo") {
                SetProperty(key, new PlayerInfo(pair.Value as Dictionary<object, object>));
            } else {
                SetProperty(key, pair.Value);
            }
        }
    }

    #region property
	public int RoseGalCount {
		get {
			return roseGalCount;
		}
		set {
			roseGalCount = value;
		}
	}

	public PlayerInfo PlayerInfo {
		get {
			return playerInfo;
		}
		set {
			playerInfo = value;
		}
	}

	public List<string> DeletedPlayerCardList {
		get {
			return deletedPlayerCardList;
		}
		set {
			deletedPlayerCardList = value;
		}
	}
    #endregion
}
