/*
 * Builds a campaign code response by passing every decoded key and value straight to
 * BaseModel.SetProperty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Utility;

[Serializable]
public class ResponseCampaignGetcode : BaseModel<ResponseCampaignGetcode>
{
    [SerializeField]
    private int result;

    [SerializeField]
    private int campaignId;

    [SerializeField]
    private string serialCode;

    public ResponseCampaignGetcode(Dictionary<object, object> param = null)
    {
        // A null dictionary leaves every field at its default.
        if (param == null) {
            return;
        }
        foreach (KeyValuePair<object, object> pair in param) {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // SetProperty does the conversion: Result and CampaignId go through Convert.ToInt32,
            // and SerialCode is decoded from its byte array to a string.
            SetProperty(key, pair.Value);
        }
    }

    #region property
	public int Result {
		get {
			return result;
		}
		set {
			result = value;
		}
	}

	public int CampaignId {
		get {
			return campaignId;
		}
		set {
			campaignId = value;
		}
	}

	public string SerialCode {
		get {
			return serialCode;
		}
		set {
			serialCode = value;
		}
	}
    #endregion
}
