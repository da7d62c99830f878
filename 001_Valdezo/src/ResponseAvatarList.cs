/*
 * Builds an avatar list response from a decoded server dictionary, turning the PlayerInfo
 * dictionary and each AvatarList element into typed objects and passing every other value to
 * BaseModel.SetProperty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Utility;

[Serializable]
public class ResponseAvatarList : BaseModel<ResponseAvatarList>
{
    [SerializeField]
    private int avatarCount;

    [SerializeField]
    private List<AvatarInfo> avatarList;

    [SerializeField]
    private PlayerInfo playerInfo;

    public ResponseAvatarList(Dictionary<object, object> param = null)
    {
        if (param == null) {
            return;
        }
        foreach (KeyValuePair<object, object> pair in param) {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            if (key == "PlayerInfo") {
                SetProperty(key, new PlayerInfo(pair.Value as Dictionary<object, object>));
            } else if (key == "AvatarList") {
                List<AvatarInfo> list = new List<AvatarInfo>();
                // The AvatarList value must be an object array; the as-cast yields null for
                // anything else and a foreach over null throws.
                foreach (object item in pair.Value as object[]) {
                    list.Add(new AvatarInfo(item as Dictionary<object, object>));
                }
                SetProperty(key, list);
            } else {
                // AvatarCount goes through SetProperty's int branch; it is stored as sent, not
                // recounted from the list.
                SetProperty(key, pair.Value);
            }
        }
    }

    #region property
	public int AvatarCount {
		get {
			return avatarCount;
		}
		set {
			avatarCount = value;
		}
	}

	public List<AvatarInfo> AvatarList {
		get {
			return avatarList;
		}
		set {
			avatarList = value;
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
    #endregion
}
