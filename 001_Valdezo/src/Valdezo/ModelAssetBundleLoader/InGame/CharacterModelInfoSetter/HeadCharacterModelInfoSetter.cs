/*
 * Sets up the head model after the base Start. It ensures an Animator with the facial controller
 * and avatar and adds one of two facial stage objects. It widens the skinned mesh bounds, disables
 * the base target animator and attaches a HeadObjecTransformCopy to the MODEL_00 transform. The
 * public fields and isUseFicialLayer_ must be set before Start runs.
 */
using UnityEngine;
using Valdezo.Scene.DanceScene.ModelUpdate;
using Valdezo.Scene.DanceScene.StageObject;

namespace Valdezo.ModelAssetBundleLoader.InGame.CharacterModelInfoSetter
{
	public class HeadCharacterModelInfoSetter : NormalCharacterModelInfoSetter
	{
		public DanceStageObject danceFacialStageObject_{ get; private set; }

		public InGameFacialLayerSetterStageObject danceFacialSetterStageObject_{ get; private set; }

		public RuntimeAnimatorController facileController_;
		public UnityEngine.Avatar facileAvatar_;

		public Animator facialAnimator_;


		public bool isUseFicialLayer_ {get;set;}


		public HeadObjecTransformCopy transformCopy_;



		public HeadCharacterModelInfoSetter()
		{
		}



		public override void Start()
		{
			base.Start();


			facialAnimator_ = this.gameObject.GetComponent<Animator>();
			if (facialAnimator_ == null)
			{
				facialAnimator_ = this.gameObject.AddComponent<Animator>();
			}

			// The controller and avatar are applied only when set, so an existing Animator keeps
			// its own otherwise.
			if (facileController_ != null)
			{
				facialAnimator_.runtimeAnimatorController = facileController_;
			}

			if (facileAvatar_ != null)
			{
				facialAnimator_.avatar = facileAvatar_;
			}


			// Without the facial layer, a DanceStageObject is used and given the base's step flag
			// and loop count. With the layer, an InGameFacialLayerSetterStageObject is added with
			// no settings.
			if (!isUseFicialLayer_)
			{
				danceFacialStageObject_ = this.gameObject.GetComponent<DanceStageObject>();
				if (danceFacialStageObject_ == null)
				{
					danceFacialStageObject_ = this.gameObject.AddComponent<DanceStageObject>();
				}
				danceFacialStageObject_.isStepCharacterAnimation_ = isStepCharacterAnimation_;
				danceFacialStageObject_.loopEndCount_ = loopEndCount_;

			}
			else
			{
				
				danceFacialSetterStageObject_ = this.gameObject.GetComponent<InGameFacialLayerSetterStageObject>();
				if(danceFacialSetterStageObject_ == null)
				{
					danceFacialSetterStageObject_ = this.gameObject.AddComponent<InGameFacialLayerSetterStageObject>();
				}
			}

			SkinnedMeshRenderer tempMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
			if (tempMeshRenderer != null)
			{
				tempMeshRenderer.quality = SkinQuality.Bone4;
				Bounds tempBounds = tempMeshRenderer.localBounds;
				tempBounds.Expand(2.0f);
				tempMeshRenderer.localBounds = tempBounds;

			}

			// With the target animator disabled, the HeadObjecTransformCopy attached below copies
			// nothing until SetOriginalTransforms is called on it.
			targetAnimator_.enabled = false;

			transformCopy_ = this.model_00Transform_.gameObject.GetComponent<HeadObjecTransformCopy>();
			if(transformCopy_ == null)
			{
				transformCopy_ = this.model_00Transform_.gameObject.AddComponent<HeadObjecTransformCopy>();
			}
		}

    }
}
