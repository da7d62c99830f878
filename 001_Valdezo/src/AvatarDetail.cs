/*
 * Builds an avatar record from a byte-keyed dictionary, turning the three equipment entries into
 * CostumeInfo objects and passing every other decoded name and raw value straight to SetProperty.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class AvatarDetail : BaseModel<AvatarDetail> {

		[UnityEngine.SerializeField]
		string playerAvatarId;
		[UnityEngine.SerializeField]
		int avatarId;
		[UnityEngine.SerializeField]
		int level;
		[UnityEngine.SerializeField]
		CostumeInfo equipHead;
		[UnityEngine.SerializeField]
		CostumeInfo equipBody;
		[UnityEngine.SerializeField]
		CostumeInfo equipFoot;

		/// <summary>
		/// With a null dictionary the ints stay 0 and the string and the three equipment fields
		/// stay null.
		/// </summary>
		public AvatarDetail(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);
						// Only these three exact, case-sensitive names are wrapped; a value that
						// is not a Dictionary<object, object> reaches the CostumeInfo constructor
						// as null through the as cast.
						if (name == "EquipHead" || name == "EquipBody" || name == "EquipFoot") {
								var data = new CostumeInfo(p.Value as Dictionary<object, object>);
								this.SetProperty(name, data);
						}
						else {
								this.SetProperty(name, p.Value);
						}
				}
		}
		public string PlayerAvatarId { get { return this.playerAvatarId; } set { this.playerAvatarId = value; } }
		public int AvatarId { get { return this.avatarId; } set { this.avatarId = value; } }
		public int Level { get { return this.level; } set { this.level = value; } }
		public CostumeInfo EquipHead { get { return this.equipHead; } set { this.equipHead = value; } }
		public CostumeInfo EquipBody { get { return this.equipBody; } set { this.equipBody = value; } }
		public CostumeInfo EquipFoot { get { return this.equipFoot; } set { this.equipFoot = value; } }
}
