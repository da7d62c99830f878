/*
 * Builds a reward entry from a dictionary whose keys arrive as byte arrays, decoding each key to a
 * name and passing it with its raw value to SetProperty.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class AnyRewardItem : BaseModel<AnyRewardItem> {

		[UnityEngine.SerializeField]
		int reason;
		[UnityEngine.SerializeField]
		int type;
		[UnityEngine.SerializeField]
		int itemId;
		[UnityEngine.SerializeField]
		int count;

		/// <summary>
		/// A key that is not a byte array becomes null through the as cast before decoding, and a
		/// null dictionary leaves all four ints at 0.
		/// </summary>
		public AnyRewardItem(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);

						this.SetProperty(name, p.Value);
				}
		}
		public int Reason { get { return this.reason; } set { this.reason = value; } }
		public int Type { get { return this.type; } set { this.type = value; } }
		public int ItemId { get { return this.itemId; } set { this.itemId = value; } }
		public int Count { get { return this.count; } set { this.count = value; } }
}
