/*
 * Holds an avatar id, a voice count and a list of voice numbers, decoding each byte-array key and
 * passing values to SetProperty, except that the VoiceNoList value is first rebuilt as a
 * List<int>.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class AvatarVoiceInfo : BaseModel<AvatarVoiceInfo> {

		[UnityEngine.SerializeField]
		int avatarId;
		[UnityEngine.SerializeField]
		int voiceNoCount;
		[UnityEngine.SerializeField]
		List<int> voiceNoList;

		public AvatarVoiceInfo(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);
						if (name == "VoiceNoList") {
								var list = new List<int>();
								foreach (object Idx in (p.Value as object[])) {
										// Convert.ToInt32 accepts any boxed numeric type, so boxed
										// 3L and 7L become 3 and 7.
										list.Add(Convert.ToInt32(Idx));
								}
								this.SetProperty(name, list);
						}
						else {
								this.SetProperty(name, p.Value);
						}
				}
		}
		public int AvatarId { get { return this.avatarId; } set { this.avatarId = value; } }
		public int VoiceNoCount { get { return this.voiceNoCount; } set { this.voiceNoCount = value; } }
		public List<int> VoiceNoList { get { return this.voiceNoList; } set { this.voiceNoList = value; } }
}
