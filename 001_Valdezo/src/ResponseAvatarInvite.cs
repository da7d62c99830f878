/*
 * Builds an invite response from a decoded server dictionary: nested dictionaries under known keys
 * become PlayerInfo, AvatarInfo or RewardItem objects, and every other value goes to
 * BaseModel.SetProperty for type coercion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Utility;

[Serializable]
public class ResponseAvatarInvite : BaseModel<ResponseAvatarInvite>
{
    [SerializeField]
    private PlayerInfo playerInfo;

    [SerializeField]
    private AvatarInfo avatarInfo;

    [SerializeField]
    private int gainItemCount;

    [SerializeField]
    private RewardItem gainItemList;

    public ResponseAvatarInvite(Dictionary<object, object> param = null)
    {
        // A null dictionary leaves every field at its default.
        if (param == null) {
            return;
        }
        // Keys must match property names exactly, since SetProperty looks them up by name; an
        // unmatched key is logged and skipped.
        foreach (KeyValuePair<object, object> pair in param) {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            if (key == "PlayerInfo") {
                SetProperty(key, new PlayerInfo(pair.Value as Dictionary<object, object>));
            } else if (key == "AvatarInfo") {
                SetProperty(key, new AvatarInfo(pair.Value as Dictionary<object, object>));
            } else if (key == "GainItemList") {
                SetProperty(key, new RewardItem(pair.Value as Dictionary<object, object>));
            } else {
                // GainItemCount arrives here and is coerced to int by Convert.ToInt32.
                SetProperty(key, pair.Value);
            }
        }
    }

    #region property
	public PlayerInfo PlayerInfo {
		get {
			return playerInfo;
		}
		set {
			playerInfo = value;
		}
	}

	public AvatarInfo AvatarInfo {
		get {
			return avatarInfo;
		}
		set {
			avatarInfo = value;
		}
	}

	public int GainItemCount {
		get {
			return gainItemCount;
		}
		set {
			gainItemCount = value;
		}
	}

	public RewardItem GainItemList {
		get {
			return gainItemList;
		}
		set {
			gainItemList = value;
		}
	}

    #endregion
}
