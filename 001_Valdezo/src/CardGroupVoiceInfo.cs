/*
 * Holds a card group id and a list of int ids, filled from a byte-keyed dictionary where the
 * LinesCardIdList entry is first converted from an object[] into a List<int>.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class CardGroupVoiceInfo : BaseModel<CardGroupVoiceInfo> {

		[UnityEngine.SerializeField]
		int cardGroupId;
		[UnityEngine.SerializeField]
		List<int> linesCardIdList;

		public CardGroupVoiceInfo(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);
						if (name == "LinesCardIdList") {
								var list = new List<int>();
								foreach (object Idx in (p.Value as object[])) {
										// Each element goes through Convert.ToInt32, so a boxed
										// 12L becomes 12 and a null element becomes 0.
										list.Add(Convert.ToInt32(Idx));
								}
								this.SetProperty(name, list);
						}
						else {
								this.SetProperty(name, p.Value);
						}
				}
		}
		public int CardGroupId { get { return this.cardGroupId; } set { this.cardGroupId = value; } }
		public List<int> LinesCardIdList { get { return this.linesCardIdList; } set { this.linesCardIdList = value; } }
}
