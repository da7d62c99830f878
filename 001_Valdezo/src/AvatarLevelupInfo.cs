/*
 * Holds two integers, UseGal and RoseLevel, filled by decoding each byte-array key of the given
 * dictionary and passing the name and raw value to SetProperty.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class AvatarLevelupInfo : BaseModel<AvatarLevelupInfo> {

		[UnityEngine.SerializeField]
		int useGal;
		[UnityEngine.SerializeField]
		int roseLevel;

		/// <summary>
		/// Null input leaves both at 0.
		/// </summary>
		public AvatarLevelupInfo(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);

						this.SetProperty(name, p.Value);
				}
		}
		public int UseGal { get { return this.useGal; } set { this.useGal = value; } }
		public int RoseLevel { get { return this.roseLevel; } set { this.roseLevel = value; } }
}
