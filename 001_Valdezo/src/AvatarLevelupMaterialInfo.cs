/*
 * Pairs a material id with a count, both filled from a dictionary whose byte-array keys are
 * decoded to names and passed with their values to SetProperty.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class AvatarLevelupMaterialInfo : BaseModel<AvatarLevelupMaterialInfo> {

		[UnityEngine.SerializeField]
		int avatarLevelupMaterialId;
		[UnityEngine.SerializeField]
		int count;

		/// <summary>
		/// A null dictionary leaves id and count at 0.
		/// </summary>
		public AvatarLevelupMaterialInfo(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);

						this.SetProperty(name, p.Value);
				}
		}
		public int AvatarLevelupMaterialId { get { return this.avatarLevelupMaterialId; } set { this.avatarLevelupMaterialId = value; } }
		public int Count { get { return this.count; } set { this.count = value; } }
}
