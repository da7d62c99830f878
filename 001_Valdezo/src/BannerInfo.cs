/*
 * Holds a banner's image path, link and display start and end times, each filled by decoding a
 * byte-array key and passing the name with its raw value to SetProperty.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class BannerInfo : BaseModel<BannerInfo> {

		[UnityEngine.SerializeField]
		string imagePath;
		[UnityEngine.SerializeField]
		string link;
		[UnityEngine.SerializeField]
		int displayStartTime;
		[UnityEngine.SerializeField]
		int displayEndTime;

		/// <summary>
		/// Times are stored as int as received with no conversion here; null input leaves the
		/// strings null and the times 0.
		/// </summary>
		public BannerInfo(Dictionary<object, object> param = null) {
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode(key);

						this.SetProperty(name, p.Value);
				}
		}
		public string ImagePath { get { return this.imagePath; } set { this.imagePath = value; } }
		public string Link { get { return this.link; } set { this.link = value; } }
		public int DisplayStartTime { get { return this.displayStartTime; } set { this.displayStartTime = value; } }
		public int DisplayEndTime { get { return this.displayEndTime; } set { this.displayEndTime = value; } }
}
