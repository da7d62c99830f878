/*
 * Builds a campaign code response from a decoded server dictionary, converting the PlayerInfo
 * dictionary to a PlayerInfo and passing every other value to BaseModel.SetProperty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Utility;

[Serializable]
public class ResponseCampaignSendcode : BaseModel<ResponseCampaignSendcode>
{
    [SerializeField]
    private string serialCode;

    [SerializeField]
    private int result;

    [SerializeField]
    private int registeredCount;

    [SerializeField]
	private PlayerInfo playerInfo;

    public ResponseCampaignSendcode(Dictionary<object, object> param = null)
    {
        if (param == null) {
            return;
        }
        foreach (KeyValuePair<object, object> pair in param) {
            // Keys are matched case-sensitively against property names; an unknown key is logged
            // and skipped by SetProperty.
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            if (key == "PlayerInfo") {
                SetProperty(key, new PlayerInfo(pair.Value as Dictionary<object, object>));
            } else {
                // SerialCode is decoded from bytes to a string, while Result and RegisteredCount
                // pass through Convert.ToInt32.
                SetProperty(key, pair.Value);
            }
        }
    }

    #region property
	public string SerialCode {
		get {
			return serialCode;
		}
		set {
			serialCode = value;
		}
	}

	public int Result {
		get {
			return result;
		}
		set {
			result = value;
		}
	}

    public int RegisteredCount {
        get { return registeredCount; }
        set { registeredCount = value; }
    }

	public PlayerInfo PlayerInfo {
		get {
			return playerInfo;
		}
		set {
			playerInfo = value;
		}
	}
    #endregion
}
