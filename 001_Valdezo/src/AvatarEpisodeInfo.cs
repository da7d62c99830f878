/*
 * Fills an episode id and a status from a dictionary whose byte-array keys are decoded to names
 * and handed, with their raw values, to SetProperty.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class AvatarEpisodeInfo : BaseModel<AvatarEpisodeInfo> {

		[UnityEngine.SerializeField]
		int episodeId;
		[UnityEngine.SerializeField]
		int status;

		/// <summary>
		/// A null dictionary returns at once, leaving both values at 0.
		/// </summary>
		public AvatarEpisodeInfo(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);

						this.SetProperty(name, p.Value);
				}
		}
		public int EpisodeId { get { return this.episodeId; } set { this.episodeId = value; } }
		public int Status { get { return this.status; } set { this.status = value; } }
}
