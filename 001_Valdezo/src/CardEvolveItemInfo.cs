/*
 * Pairs an item id with a count, both filled from a dictionary whose byte-array keys are decoded
 * and passed with their raw values to SetProperty.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class CardEvolveItemInfo : BaseModel<CardEvolveItemInfo> {

		[UnityEngine.SerializeField]
		int cardEvolveItemId;
		[UnityEngine.SerializeField]
		int count;

		/// <summary>
		/// Null input leaves id and count at 0.
		/// </summary>
		public CardEvolveItemInfo(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);

						this.SetProperty(name, p.Value);
				}
		}
		public int CardEvolveItemId { get { return this.cardEvolveItemId; } set { this.cardEvolveItemId = value; } }
		public int Count { get { return this.count; } set { this.count = value; } }
}
