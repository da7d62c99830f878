/*
 * Holds one avatar with its level, the ids of the costumes on head, body and feet, and an
 * acquisition time, filled from a byte-keyed dictionary by decoding each key and passing it with
 * its value to SetProperty.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class AvatarInfo : BaseModel<AvatarInfo> {

		// 도감id
		[UnityEngine.SerializeField]
		string playerAvatarId;

		// 캐릭터 id
		[UnityEngine.SerializeField]
		int avatarId;

		// 레벨
		[UnityEngine.SerializeField]
		int level;

		// 머리
		[UnityEngine.SerializeField]
		string equipHeadPlayerCostumeId;

		// 상의
		[UnityEngine.SerializeField]
		string equipBodyPlayerCostumeId;

		// 신발
		[UnityEngine.SerializeField]
		string equipFootPlayerCostumeId;

		// 획득시간
		[UnityEngine.SerializeField]
		int getTime;

		/// <summary>
		/// No key gets special handling here, so each value reaches SetProperty in whatever type
		/// the dictionary carries; a null dictionary leaves the strings null and the ints 0.
		/// </summary>
		public AvatarInfo(Dictionary<object, object> param = null) {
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
		public string EquipHeadPlayerCostumeId { get { return this.equipHeadPlayerCostumeId; } set { this.equipHeadPlayerCostumeId = value; } }
		public string EquipBodyPlayerCostumeId { get { return this.equipBodyPlayerCostumeId; } set { this.equipBodyPlayerCostumeId = value; } }
		public string EquipFootPlayerCostumeId { get { return this.equipFootPlayerCostumeId; } set { this.equipFootPlayerCostumeId = value; } }
		public int GetTime { get { return this.getTime; } set { this.getTime = value; } }
}
