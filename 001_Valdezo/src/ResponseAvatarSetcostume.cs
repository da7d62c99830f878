/*
 * Builds a costume response from a decoded server dictionary by handing each decoded key to
 * BaseModel.SetProperty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Utility;

[Serializable]
public class ResponseAvatarSetcostume : BaseModel<ResponseAvatarSetcostume>
{
    [SerializeField]
    private AvatarInfo avatarInfo;

    public ResponseAvatarSetcostume(Dictionary<object, object> param = null)
    {
        if (param == null) {
            return;
        }
        // Every value is wrapped as an AvatarInfo whatever its key, so only an AvatarInfo key
        // lands; any other key is logged as a missing property.
        foreach (KeyValuePair<object, object> pair in param) {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            AvatarInfo info = new AvatarInfo(pair.Value as Dictionary<object, object>);
            SetProperty(key, info);
        }
    }

    #region property
	public AvatarInfo AvatarInfo {
		get {
			return avatarInfo;
		}
		set {
			avatarInfo = value;
		}
	}
    #endregion
}
