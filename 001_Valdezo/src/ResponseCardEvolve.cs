/*
 * Builds a card evolution response from a decoded server dictionary. EvolveInfo and PlayerCardInfo
 * dictionaries become typed objects, each CardEvolveItemList element becomes a CardEvolveItemInfo,
 * and scalars go to BaseModel.SetProperty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Utility;

[Serializable]
public class ResponseCardEvolve : BaseModel<ResponseCardEvolve>
{
    [SerializeField]
    private int galCount;

    [SerializeField]
    private EvolveInfo evolveInfo;

    /// <summary>
    /// Filled from the PlayerCardInfo key but typed as CardInfo; the property name, not the type,
    /// is what SetProperty matches.
    /// </summary>
    [SerializeField]
    private CardInfo playerCardInfo;

    [SerializeField]
    private string deletedPlayerCardId;

    [SerializeField]
    private int cardEvolveItemCount;

    [SerializeField]
    private List<CardEvolveItemInfo> cardEvolveItemList;

    public ResponseCardEvolve(Dictionary<object, object> param = null)
    {
        // A null dictionary leaves every field at its default, with lists null.
        if (param == null) {
            return;
        }
        foreach (KeyValuePair<object, object> pair in param) {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            if (key == "EvolveInfo") {
                SetProperty(key, new EvolveInfo(pair.Value as Dictionary<object, object>));
            } else if (key == "PlayerCardInfo") {
                SetProperty(key, new CardInfo(pair.Value as Dictionary<object, object>));
            } else if (key == "CardEvolveItemList") {
                List<CardEvolveItemInfo> list = new List<CardEvolveItemInfo>();
                // The list value must be an object array; any other value makes the as-cast null
                // and the foreach throw.
                foreach (object item in pair.Value as object[]) {
                    list.Add(new CardEvolveItemInfo(item as Dictionary<object, object>));
                }
                SetProperty(key, list);
            } else {
                // DeletedPlayerCardId is decoded from bytes by SetProperty's string branch;
                // GalCount and CardEvolveItemCount go through Convert.ToInt32.
                SetProperty(key, pair.Value);
            }
        }
    }

    #region property
	public int GalCount {
		get {
			return galCount;
		}
		set {
			galCount = value;
		}
	}

	public EvolveInfo EvolveInfo {
		get {
			return evolveInfo;
		}
		set {
			evolveInfo = value;
		}
	}

	public CardInfo PlayerCardInfo {
		get {
			return playerCardInfo;
		}
		set {
			playerCardInfo = value;
		}
	}

	public string DeletedPlayerCardId {
		get {
			return deletedPlayerCardId;
		}
		set {
			deletedPlayerCardId = value;
		}
	}

	public int CardEvolveItemCount {
		get {
			return cardEvolveItemCount;
		}
		set {
			cardEvolveItemCount = value;
		}
	}

	public List<CardEvolveItemInfo> CardEvolveItemList {
		get {
			return cardEvolveItemList;
		}
		set {
			cardEvolveItemList = value;
		}
	}
    #endregion
}
