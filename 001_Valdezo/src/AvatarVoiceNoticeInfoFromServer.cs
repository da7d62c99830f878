/*
 * Reads the same keys as the notice model into public fields instead of serialized properties,
 * turning VoiceNoList into an int[] through a temporary List<int>.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

public class AvatarVoiceNoticeInfoFromServer : BaseModel<AvatarVoiceNoticeInfo> {
		public string PlayerAvatarId;
		public int AvatarId;
		public int[] VoiceNoList;

		public AvatarVoiceNoticeInfoFromServer(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);
						if (name == "VoiceNoList") {
								var list = new List<int>();
								foreach (object Idx in (p.Value as object[])) {
										list.Add(Convert.ToInt32(Idx));
								}
								// ToArray copies the converted numbers so the value matches the
								// int[] type of VoiceNoList.
								this.SetProperty(name, list.ToArray());
						}
						else {
								this.SetProperty(name, p.Value);
						}
				}
		}
}
