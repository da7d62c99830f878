/*
 * After the base Start, sets up the body model: adds elbow updating and records the spine2 bone.
 * It also raises skinning to four bones per vertex and widens the mesh bounds, then passes the
 * stage manager on to the stage object.
 */
using UnityEngine;

namespace Valdezo.ModelAssetBundleLoader.InGame.CharacterModelInfoSetter
{
	public class BodyCharacterModelInfoSetter : NormalCharacterModelInfoSetter
	{

		public BodyCharacterModelInfoSetter()
		{
		}

        public Transform spine2Transform_ { get; private set; }


        public override void Start()
        {
            base.Start();
            this.gameObject.AddComponent<Scene.DanceScene.ModelUpdate.ElbowUpdate>();
            spine2Transform_ = this.FindTransform(transform, "spine2");

			SkinnedMeshRenderer tempMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
			if (tempMeshRenderer != null)
			{
				tempMeshRenderer.quality = SkinQuality.Bone4;
				Bounds tempBounds = tempMeshRenderer.localBounds;
				// Bounds.Expand(2.0f) grows the size by 2 on each axis, which adds 1 to each
				// extent.
				tempBounds.Expand(2.0f);
				tempMeshRenderer.localBounds = tempBounds;
			}
            danceStageObject_.stageManager_ = stageManager_;
        }
	}
}
