using UnityEngine;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace isotope
{
	public class AssetBundleManageData : ScriptableObject
	{
		public bool notUseBundleOnEditor;
		public bool multiPlatform;

		public List<AssetBundleData> assetbundles = new List<AssetBundleData>();
	}

}
