/*
 * Builds a card protect response by passing each decoded key and value to BaseModel.SetProperty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Utility;

[Serializable]
public class ResponseCardProtect : BaseModel<ResponseCardProtect>
{
    [SerializeField]
    private string playerCardId;

    [SerializeField]
    private int protectFlg;

    public ResponseCardProtect(Dictionary<object, object> param = null)
    {
        if (param == null) {
            return;
        }
        foreach (KeyValuePair<object, object> pair in param) {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // PlayerCardId is decoded from bytes to a string and ProtectFlg goes through
            // Convert.ToInt32; unknown keys are logged and skipped.
            SetProperty(key, pair.Value);
        }
    }

    #region property
	public string PlayerCardId {
		get {
			return playerCardId;
		}
		set {
			playerCardId = value;
		}
	}

	public int ProtectFlg {
		get {
			return protectFlg;
		}
		set {
			protectFlg = value;
		}
	}
    #endregion
}
