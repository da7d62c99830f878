/*
 * Sets up the out-game body model: after the base Start, it adds one collider per entry of
 * bodyColiderCSVStrList1_ through SetColider, then removes any Animator from the object.
 */
using UnityEngine;

using Valdezo.ModelAssetBundleLoader.InGame.CharacterModelInfoSetter;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;
using Valdezo.Debug;

namespace Valdezo.ModelAssetBundleLoader.OutGame.OutGameCharacterModelInfoSetter
{
	/// <summary>
	/// OutGame用のBodyのアニメーション、コライダー等あらゆる情報を管理する
	/// </summary>
	public class OutGameBodyModelInfoSetter : BodyCharacterModelInfoSetter
	{
		public OutGameBodyModelInfoSetter() : base()
		{
		}

		#region function

		public override void Start()
		{
			base.Start();

			// コライダー作成
			this.CreateColider();

			var tempAnimator = this.gameObject.GetComponent<Animator>();
			if (tempAnimator != null)
			{
				// Object.Destroy is deferred to the end of the frame, so the Animator still exists
				// for the rest of this frame.
				UnityEngine.Object.Destroy(tempAnimator);
			}
		}

		#endregion

		#region Collider

		private void CreateColider()
		{
			#region <Body>

			var bodyColiderCSVStrList = ModelColiderInfomations.Instance.bodyColiderCSVStrList1_;

			foreach (var bodyColiderInfo in bodyColiderCSVStrList)
			{
				SetColider(bodyColiderInfo);
			}

			#endregion
		}

		#endregion
	}
}
