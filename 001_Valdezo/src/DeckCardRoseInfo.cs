/*
 * Holds a single integer, Friendly, filled by decoding each byte-array key of the dictionary and
 * passing it with its raw value to SetProperty; null input leaves it 0.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class DeckCardRoseInfo : BaseModel<DeckCardRoseInfo> {

		[UnityEngine.SerializeField]
		int friendly;

		public DeckCardRoseInfo(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);

						this.SetProperty(name, p.Value);
				}
		}
		public int Friendly { get { return this.friendly; } set { this.friendly = value; } }
}
