/*
 * Points the facial load at one shared bundle per avatar and ignores the music info: avatar id 7
 * named Ab gives path DanceFacial/All/007_Ab_DanceFacial and asset name 007_Ab_DanceFacial.
 */
using UnityEngine;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;

namespace Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader
{
	public class FacialForScriptableObjectLoader : FacialLoader
	{
		protected override string GetAssetBundleNameString (InGameInfomationContiner.InGameMusicInfomation info, AvatarIdCharacterModelInfomation avatarIdInfomation)
		{
			return avatarIdInfomation.avatarId_.ToString ("000") + "_" + avatarIdInfomation.avatarAssetName_ + "_DanceFacial";
		}

		protected override string GetAssetString (InGameInfomationContiner.InGameMusicInfomation info, AvatarIdCharacterModelInfomation avatarIdInfomation)
		{
			string result = "DanceFacial/All/";
			result += avatarIdInfomation.avatarId_.ToString ("000") + "_" + avatarIdInfomation.avatarAssetName_ + "_DanceFacial";
			return result;
		}
	}
}
