/*
 * Runs the shared part setup, then tunes the first skinned mesh of the shoes and marks their dance
 * object as the main animator.
 */
using UnityEngine;

using Valdezo.Utility;

namespace Valdezo.ModelAssetBundleLoader.InGame.CharacterModelInfoSetter
{
	/// <summary>
	/// 靴オブジェクトを構成する最上層に置くスクリプト
	/// </summary>
	public class ShoesCharacterModelInfoSetter : NormalCharacterModelInfoSetter
	{
		public override void Start()
		{
			base.Start();

			SkinnedMeshRenderer skinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
			if (skinnedMeshRenderer != null) {
				skinnedMeshRenderer.quality = SkinQuality.Bone4;
				Bounds bounds = skinnedMeshRenderer.localBounds;
				// Expand(2) grows the bounds size by 2 on each axis, one unit on each side.
				bounds.Expand(2.0f);
				skinnedMeshRenderer.localBounds = bounds;
			}

			danceStageObject_.isMainDanceAnimator_ = true;
		}

	}

}
