/*
 * Holds one avatar entry with its two ids, level and a sort value, filled by decoding each
 * byte-array key of the dictionary and passing it with the raw value to SetProperty.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class AvatarList : BaseModel<AvatarList> {

		// 캐릭터의 조합키
		[UnityEngine.SerializeField]
		string playerAvatarId;
		// 캐릭터ID
		[UnityEngine.SerializeField]
		int avatarId;
		// 레벨
		[UnityEngine.SerializeField]
		int level;
		// 정렬 순서
		[UnityEngine.SerializeField]
		int sort;

		/// <summary>
		/// Every entry is forwarded unchanged; with null input the string stays null and the three
		/// ints stay 0.
		/// </summary>
		public AvatarList(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);

						this.SetProperty(name, p.Value);
				}
		}
		public string PlayerAvatarId { get { return this.playerAvatarId; } set { this.playerAvatarId = value; } }
		public int AvatarId { get { return this.avatarId; } set { this.avatarId = value; } }
		public int Level { get { return this.level; } set { this.level = value; } }
		public int Sort { get { return this.sort; } set { this.sort = value; } }
}
