/*
 * Sets up the out-game head model on Start. It prepares a facial Animator on the head object and
 * applies facileController_ and facileAvatar_ when they are set. It then disables the base class's
 * targetAnimator_, ensures a HeadObjecTransformCopy on model_00Transform_, and adds the head
 * colliders.
 */
using UnityEngine;

using Valdezo.ModelAssetBundleLoader.InGame.CharacterModelInfoSetter;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;
using Valdezo.Debug;

namespace Valdezo.ModelAssetBundleLoader.OutGame.OutGameCharacterModelInfoSetter
{
	/// <summary>
	/// OutGame用のHeadのアニメーション、コライダー等あらゆる情報を管理する
	/// </summary>
	public class OutGameHeadCharacterModelInfoSetter : NormalCharacterModelInfoSetter
	{
		/// <summary>
		/// Read only in Start, so this and facileAvatar_ must be assigned before Start runs to take
		/// effect.
		/// </summary>
		public RuntimeAnimatorController facileController_;

		public UnityEngine.Avatar facileAvatar_;

		/// <summary>
		/// 表情用のアニメーター
		/// </summary>
		public Animator facialAnimator_;

		public HeadObjecTransformCopy transformCopy_;

		public OutGameHeadCharacterModelInfoSetter() : base()
		{
		}

		#region function

		public override void Start()
		{
			base.Start();

			this.facialAnimator_ = this.gameObject.GetComponent<Animator>();
			if (this.facialAnimator_ == null)
			{
				this.facialAnimator_ = this.gameObject.AddComponent<Animator>();
			}
			// AlwaysAnimate keeps the facial animation running even when the head is off screen.
			this.facialAnimator_.cullingMode = AnimatorCullingMode.AlwaysAnimate;

			if (this.facileController_ != null)
			{
				this.facialAnimator_.runtimeAnimatorController = this.facileController_;
			}
			if (this.facileAvatar_ != null)
			{
				this.facialAnimator_.avatar = this.facileAvatar_;
			}
			// Rebind makes the Animator re-read the hierarchy after its controller and avatar may
			// have changed.
			this.facialAnimator_.Rebind();


			// GetComponentInChildren returns only the first renderer found, searching this object
			// first, so any further skinned meshes keep their quality.
			var allskinnedMeshRenderer = this.GetComponentInChildren<SkinnedMeshRenderer>();
			if (allskinnedMeshRenderer != null)
			{
				allskinnedMeshRenderer.quality = SkinQuality.Bone4;
			}

			// targetAnimatorは相性の関係で止めておく
			this.targetAnimator_.enabled = false;

			transformCopy_ = model_00Transform_.gameObject.GetComponent<HeadObjecTransformCopy>();
			if (transformCopy_ == null)
			{
				transformCopy_ = model_00Transform_.gameObject.AddComponent<HeadObjecTransformCopy>();
			}

			// コライダー作成
			this.CreateColider();
		}

		#endregion

		#region Collider

		private void CreateColider()
		{
			var headColiderCSVStr = ModelColiderInfomations.Instance.headColiderCSVStrList_;

			foreach (var headColiderInfo in headColiderCSVStr)
			{
				SetColider(headColiderInfo);
			}
		}

		#endregion

	}
}
