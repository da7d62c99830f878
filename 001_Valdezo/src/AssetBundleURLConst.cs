/// <summary>
/// Builds asset bundle download URLs and bundle file names from fixed naming pieces and the user's
/// assets server. A single, lazily created instance holds the constants. The URL properties join
/// the server from user preferences, a platform folder chosen from the device OS, and the bundle
/// version. The name builders join a model-type prefix, a category, a three-digit avatar id, the
/// asset name and a part suffix.
/// </summary>
public class AssetBundleURLConst {
	private static AssetBundleURLConst instance_ = null;
	private string assetBundleURL_;
	private string commonMaterialURL_;

	//--------Asset Bund-------
	public readonly string AssetBundleVersion;
	public readonly string BGFoldName = "BG";
	//VJ Texture
	public readonly string BGVJTextureFoldName = "VJTexture";
	//General AssetBundle File Name
	public readonly string AssetBundleExtension = ".unity3d";
	public readonly string MaterialHeader = "mat_";
	public readonly string CharacterHeader = "chr_";
	public readonly string CostumeHeader = "cos_";
	public readonly string BodySuffix = "body";
	public readonly string ShoesSuffix = "shoe";
	public readonly string HeadSuffix = "head";
	public readonly string AccessorySuffix = "acce";
	public readonly string BodyType01 = "_01";
	public readonly string BodyType02 = "_02";
	public readonly string BodyType03 = "_03";
	public readonly string BodyType04 = "_04";
	// Prefix for "SkinnedMesh" models.
	public readonly string ModelTypeSkinnedMesh = "SK_";
	public readonly string ModelTypeNoneSkinnedMesh = "ST_";
	//--------Asset Bund-------

	private AssetBundleURLConst () {
		AssetBundleVersion = "5v1";

	}

	public static AssetBundleURLConst Instatnce {
		get {
			// The instance is created on first access, with no locking.
			if (instance_ == null) {
				instance_ = new AssetBundleURLConst ();
			}
			return instance_;
		}
	}

	public int AssetBundleVersionVlaue_ 
	{
		get;
		private set;
	}

	public uint AssetBundleCRCValue_ 
	{
		get;
		private set;
	}

	public string AssetBundleURL
	{
		get 
		{
			// Rebuilt on every read, so a change to the assets server takes effect at once; on iOS
			// this gives the server followed by "/assets/iPhone/asb/5v1/".
			assetBundleURL_ = Valdezo.Data.DataManager.UserPreference.AssetsServer + "/assets/" + GetAssetBundleDeviceStr() + "/asb/" + Instatnce.AssetBundleVersion + "/";
			return assetBundleURL_;
		}
	}

	public string CommonMaterialURL
	{
		get
		{
			// Built once and then reused, unlike AssetBundleURL, so later server changes do not
			// reach it.
			if (string.IsNullOrEmpty (commonMaterialURL_))
			{
				commonMaterialURL_ = AssetBundleURL + "CharacterModelCommon.unity3d";
			}

			return commonMaterialURL_;
		}

	}

	public string GetAssetBundleUrlPart(string assetBundleUrlPart)
	{
		// A relative path without server or platform folder; for example "hair" gives
		// "asb/5v1/hair.unity3d".
		string result = "asb/" + Instatnce.AssetBundleVersion + "/" + assetBundleUrlPart + Instatnce.AssetBundleExtension;
		return result;
	}

	public string GetNormalHeadAssetBundleName(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation infomation) 
	{
		// With id 7 and name "abc" this gives "SK_chr_007_abc_head"; D3 pads the id to at least
		// three digits.
		return 	ModelTypeSkinnedMesh + 
				Instatnce.CharacterHeader + 
				string.Format ("{0:D3}", infomation.avatarId_) + 
				"_" + 
				infomation.avatarAssetName_ + 
				"_" + 
				Instatnce.HeadSuffix;
	}

	public string GetNormalBodyAssetBundleName(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation infomation) 
	{
		// Body and shoe names use "unf_" where the head name uses CharacterHeader.
		return 	ModelTypeSkinnedMesh + 
				"unf_" + 
				string.Format ("{0:D3}", infomation.avatarId_) + 
				"_" + 
				infomation.avatarAssetName_ + 
				"_" + 
				Instatnce.BodySuffix;
	}

	public string GetNormalShoeAsssetBundleName(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation infomation) 
	{
		return 	ModelTypeSkinnedMesh + 
				"unf_"+ 
				string.Format ("{0:D3}", infomation.avatarId_) + 
				"_" + 
				infomation.avatarAssetName_ + 
				"_" + 
				Instatnce.ShoesSuffix;
	}


	public string GetAssetBundleDeviceStr()
	{
		// Any OS value other than exactly "iOS" maps to the Android folder.
		if (Valdezo.Utility.DeviceUtility.Device.os == "iOS") {
			return "iPhone";
		}
		return "Android";
	}
}
