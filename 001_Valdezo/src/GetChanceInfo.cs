/*
 * Holds one item entry as a type, id and count. The constructor turns each byte-array key of a
 * decoded dictionary into a string and hands it, with its value, to the inherited SetProperty; a
 * null dictionary leaves all three at zero.
 */
using UnityEngine;

[System.Serializable]
public class GetChanceInfo : BaseModel<GetChanceInfo> {
	[SerializeField]
	private int itemType;
	[SerializeField]
	private int itemId;
	[SerializeField]
	private int itemCount;

	public GetChanceInfo(System.Collections.Generic.Dictionary<System.Object, System.Object> param = null) {
		if (param == null) {
			return;
		}
		foreach(System.Collections.Generic.KeyValuePair<System.Object, System.Object> pair in param) {
			string key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
			SetProperty(key, pair.Value);
		}
	}
	public int ItemType {
		set { itemType = value; }
		get { return itemType; }
	}
	public int ItemId {
		set { itemId = value; }
		get { return itemId; }
	}
	public int ItemCount {
		set { itemCount = value; }
		get { return itemCount; }
	}
}
