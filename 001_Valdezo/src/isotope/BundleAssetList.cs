/*
 * ScriptableObject asset holding an array of serializable entries that each store one name.
 */
using UnityEngine;

namespace isotope
{
	public class BundleAssetList : ScriptableObject
	{
		public BundleAssetInfo[] Assets;
	}

	[System.Serializable]
	public class BundleAssetInfo
	{
		public string Name;
		public BundleAssetInfo(string name)
		{
			Name = name;
		}
	}
}
