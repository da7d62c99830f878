using System.Collections.Generic;

namespace Valdezo.ModelAssetBundleLoader
{
	/// <summary>
	/// The resource kinds each mode of the 3D stage loads.
	/// </summary>
	public static class LoadResourceTypeConst
	{
		/// <summary>
		/// A music video only dances to the song: no skill, clear, game-over or start-wait
		/// motions, effects of the game's end, card pictures or card voices.
		/// </summary>
		public static List<LoadResourceType> GetMVModeResourceTypeList()
		{
			return new List<LoadResourceType>()
			{
				LoadResourceType.DanceMotion,
				LoadResourceType.Stage,
				LoadResourceType.Model,
				LoadResourceType.MainFacialAnimatorController,
				LoadResourceType.DofController,
				LoadResourceType.ExtraEffect,
			};
		}
	}
}
