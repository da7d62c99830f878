/*
 * Pairs a material id with a count, filled by decoding each byte-array key of the dictionary and
 * passing the name and raw value to SetProperty.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;



[Serializable]
public class CostumeLimitMaterialInfo : BaseModel<CostumeLimitMaterialInfo> {

		[UnityEngine.SerializeField]
		int costumeLimitMaterialId;
		[UnityEngine.SerializeField]
		int count;
	
		/// <summary>
		/// A null dictionary leaves both values at 0.
		/// </summary>
		public CostumeLimitMaterialInfo (Dictionary<object,object> param = null)
		{
				if (param == null) return;

				foreach (var p in param) {
						var key = p.Key as byte[];
						var name = ConvertUtility.ConvertByteToStringEncode (key);

						this.SetProperty (name, p.Value);
				}
		}
		public int CostumeLimitMaterialId { get { return this.costumeLimitMaterialId; } set { this.costumeLimitMaterialId = value; } }
		public int Count { get { return this.count; } set { this.count = value; } }
}
