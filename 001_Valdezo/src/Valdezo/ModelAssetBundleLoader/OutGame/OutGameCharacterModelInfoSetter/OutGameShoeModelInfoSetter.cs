/*
 * Sets up the out-game shoe model: after the base Start, it adds one collider per entry of
 * shoeColiderCSVStrList_ through SetColider, then removes any Animator from the object.
 */
using UnityEngine;

using Valdezo.ModelAssetBundleLoader.InGame.CharacterModelInfoSetter;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;

namespace Valdezo.ModelAssetBundleLoader.OutGame.OutGameCharacterModelInfoSetter
{
	/// <summary>
	/// OutGame用のShoeのアニメーション、コライダー等あらゆる情報を管理する
	/// </summary>
	public class OutGameShoeModelInfoSetter : ShoesCharacterModelInfoSetter
	{
		public OutGameShoeModelInfoSetter() : base()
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
				// Object.Destroy defers the removal until the end of the frame.
				UnityEngine.Object.Destroy(tempAnimator);
			}
		}

		#endregion

		#region Collider

		private void CreateColider()
		{
			#region <Shoe>

			var shoeColiderCSVStr = ModelColiderInfomations.Instance.shoeColiderCSVStrList_;

			foreach (var shoeColiderInfo in shoeColiderCSVStr)
			{
				SetColider(shoeColiderInfo);
			}

			#endregion
		}

		#endregion
	}
}
