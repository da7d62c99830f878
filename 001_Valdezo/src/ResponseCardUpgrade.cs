/*
 * Builds a card upgrade response from a decoded server dictionary. Array values become lists of
 * decoded strings, the UpgradeInfo and PlayerCardInfo dictionaries become typed objects, and
 * remaining scalars go to BaseModel.SetProperty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Utility;

[Serializable]
public class ResponseCardUpgrade : BaseModel<ResponseCardUpgrade>
{
    [SerializeField]
    private int galCount;

    [SerializeField]
    private UpgradeInfo upgradeInfo;

    [SerializeField]
    private CardInfo playerCardInfo;

    [SerializeField]
    private	List<string> deletedPlayerCardList;

    public ResponseCardUpgrade(Dictionary<object, object> param = null)
    {
        if (param == null) {
            return;
        }
        foreach (KeyValuePair<object, object> pair in param) {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Arrays are tested first, by exact type, so any array becomes a List<string> under
            // its own key; a null value would make GetType throw.
            if (pair.Value.GetType() == typeof(object[])) {
                List<string> list = new List<string>();
                foreach (object item in pair.Value as object[]) {
                    // Each element should be a byte array; the decoded strings are the deleted
                    // player card IDs.
                    list.Add(ConvertUtility.ConvertByteToStringEncode(item as byte[]));
                }
                SetProperty(key, list);
            } else if (key == "UpgradeInfo") {
                SetProperty(key, new UpgradeInfo(pair.Value as Dictionary<object, object>));
            } else if (key == "PlayerCardInfo") {
                SetProperty(key, new CardInfo(pair.Value as Dictionary<object, object>));
            } else {
                // GalCount reaches SetProperty's int branch; unknown keys are logged there and
                // skipped.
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

	public UpgradeInfo UpgradeInfo {
		get {
			return upgradeInfo;
		}
		set {
			upgradeInfo = value;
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
