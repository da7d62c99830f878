/*
 * Holds a player avatar id, an avatar id and a list of voice numbers, decoding each byte-array key
 * and rebuilding the VoiceNoList value as a List<int> before passing it to SetProperty.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class AvatarVoiceNoticeInfo : BaseModel<AvatarVoiceNoticeInfo> {

		[UnityEngine.SerializeField]
		string playerAvatarId;
		[UnityEngine.SerializeField]
		int avatarId;
		[UnityEngine.SerializeField]
		List<int> voiceNoList;

		public AvatarVoiceNoticeInfo(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);
						if (name == "VoiceNoList") {
								var list = new List<int>();
								// The value must be an object[]: the as cast gives null for any
								// other type, and iterating null throws NullReferenceException.
								foreach (object Idx in (p.Value as object[])) {
										list.Add(Convert.ToInt32(Idx));
								}
								this.SetProperty(name, list);
						}
						else {
								this.SetProperty(name, p.Value);
						}
				}
		}
		public string PlayerAvatarId { get { return this.playerAvatarId; } set { this.playerAvatarId = value; } }
		public int AvatarId { get { return this.avatarId; } set { this.avatarId = value; } }
		public List<int> VoiceNoList { get { return this.voiceNoList; } set { this.voiceNoList = value; } }
}
