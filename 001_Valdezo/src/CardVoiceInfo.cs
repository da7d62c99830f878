/*
 * Holds a player card id, a card id and an array of int ids, filled from a byte-keyed dictionary
 * where LinesCardIdList is rebuilt as an int[].
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class CardVoiceInfo : BaseModel<CardVoiceInfo> {

		[UnityEngine.SerializeField]
		string playerCardId;
		[UnityEngine.SerializeField]
		int cardId;
		// 대사(사전에 참조하는 번호)
		[UnityEngine.SerializeField]
		int[] linesCardIdList = {};

		public CardVoiceInfo(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);
						if (name == "LinesCardIdList") {
								var list = new List<int>();
								foreach (object Idx in (p.Value as object[])) {
										list.Add(Convert.ToInt32(Idx));
								}
								// ToArray matches the int[] field type.
								this.SetProperty(name, list.ToArray());
						}
						else {
								this.SetProperty(name, p.Value);
						}
				}
		}
		public string PlayerCardId { get { return this.playerCardId; } set { this.playerCardId = value; } }
		public int CardId { get { return this.cardId; } set { this.cardId = value; } }
		public int[] LinesCardIdList { get { return this.linesCardIdList; } set { this.linesCardIdList = value; } }
}
