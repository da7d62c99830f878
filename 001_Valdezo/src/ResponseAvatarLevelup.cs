/*
 * Builds a level-up response from a decoded server dictionary by dispatching on each value's
 * runtime type. Dictionary values become AvatarInfo or AvatarLevelupInfo objects, object arrays
 * become typed lists of materials, reward items or episodes, and remaining scalars go to
 * BaseModel.SetProperty for coercion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Utility;

[Serializable]
public class ResponseAvatarLevelup : BaseModel<ResponseAvatarLevelup>
{
    /// <summary>
    /// Fields are private and marked SerializeField so Unity stores them; the properties below
    /// carry the names SetProperty resolves.
    /// </summary>
    [SerializeField]
    private int galCount;

    [SerializeField]
    private AvatarLevelupInfo avatarLevelupInfo;

    [SerializeField]
    private AvatarInfo avatarInfo;

    [SerializeField]
    private List<AvatarLevelupMaterialInfo> avatarLevelupMaterialList;

    [SerializeField]
    private int gainItemCount;

    [SerializeField]
    private List<RewardItem> gainItemList;

    [SerializeField]
    private List<AvatarEpisodeInfo> addAvatarEpisodeList;

    public ResponseAvatarLevelup(Dictionary<object, object> param = null)
    {
        // Without a dictionary every field keeps its default, including null lists.
        if (param == null) {
            return;
        }
        foreach (KeyValuePair<object, object> pair in param) {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // The type test is an exact match, and GetType on a null value throws, so each value
            // must be non-null.
            if (pair.Value.GetType() == typeof(Dictionary<object, object>)) {
                // A dictionary under any other key is dropped without a call to SetProperty, so
                // nothing is logged for it.
                if (key == "AvatarInfo") {
                    SetProperty(key, new AvatarInfo(pair.Value as Dictionary<object, object>));
                } else if (key == "AvatarLevelupInfo") {
                    SetProperty(key, new AvatarLevelupInfo(pair.Value as Dictionary<object, object>));
                }
            } else if (pair.Value.GetType() == typeof(object[])) {
                // Arrays under keys other than the three below are likewise dropped silently.
                object[] items = pair.Value as object[];
                if (key == "AvatarLevelupMaterialList") {
                    List<AvatarLevelupMaterialInfo> materialList = new List<AvatarLevelupMaterialInfo>();
                    foreach (object item in items) {
                        // Each element is cast to a dictionary; an element of another type reaches
                        // the constructor as null.
                        materialList.Add(new AvatarLevelupMaterialInfo(item as Dictionary<object, object>));
                    }
                    SetProperty(key, materialList);
                } else if (key == "GainItemList") {
                    List<RewardItem> rewardList = new List<RewardItem>();
                    foreach (object item in items) {
                        rewardList.Add(new RewardItem(item as Dictionary<object, object>));
                    }
                    SetProperty(key, rewardList);
                } else if (key == "AddAvatarEpisodeList") {
                    List<AvatarEpisodeInfo> episodeList = new List<AvatarEpisodeInfo>();
                    foreach (object item in items) {
                        episodeList.Add(new AvatarEpisodeInfo(item as Dictionary<object, object>));
                    }
                    SetProperty(key, episodeList);
                }
            } else {
                // Scalars such as GalCount and GainItemCount are coerced to int by SetProperty;
                // for example a boxed long 120 becomes 120.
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

	public AvatarLevelupInfo AvatarLevelupInfo {
		get {
			return avatarLevelupInfo;
		}
		set {
			avatarLevelupInfo = value;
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

	public List<AvatarLevelupMaterialInfo> AvatarLevelupMaterialList {
		get {
			return avatarLevelupMaterialList;
		}
		set {
			avatarLevelupMaterialList = value;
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

	public List<RewardItem> GainItemList {
		get {
			return gainItemList;
		}
		set {
			gainItemList = value;
		}
	}

	public List<AvatarEpisodeInfo> AddAvatarEpisodeList {
		get {
			return addAvatarEpisodeList;
		}
		set {
			addAvatarEpisodeList = value;
		}
	}
    #endregion
}
