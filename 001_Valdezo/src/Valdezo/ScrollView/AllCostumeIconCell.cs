/*
 * Costume icon cell for a scroll list. It keeps serialized references to its texture, sprites,
 * labels and animations and exposes them through read-only properties. It adds helpers for depth,
 * selection state, a shortage-money animation and texture loading. Its hit and visibility
 * rectangle is a fixed 220 by 220 around the transform. The cached game object and transform are
 * set in Awake and filled again lazily if missing.
 */
using System;
using UnityEngine;

namespace Valdezo.ScrollView
{
	public class AllCostumeIconCell : AbstractValdezoCell
	{
		/*-----define-----*/
		public static readonly float UpperIconPosY = 420.0f;
		public static readonly float LowerIconPosY = 160.0f;
		public static readonly float DistanceX = 310.0f;
		public enum IconMode { Normal, MusicVideo, MasterUnit }

		/*-----fields-----*/

		[SerializeField]
		private Valdezo.Common.UITextureCacher costumeTexture_;
		[SerializeField]
		private UISprite raritySprite_;
		[SerializeField]
		private UISprite starSprite_;
		[SerializeField]
		private UISprite protectSprite_;
		[SerializeField]
		private UISprite newSprite_;
		[SerializeField]
		private UISprite unitSprite_;
		[SerializeField]
		private UISprite useSprite_;
		[SerializeField]
		private UILabel pointBaseLabel_;
		[SerializeField]
		private UILabel pointMainLabel_;
		[SerializeField]
		private UILabel abilityBaseLabel_;
		[SerializeField]
		private UILabel abilityMainLabel_;
		[SerializeField]
		private UISprite selectSprite_;
		[SerializeField]
		private UISprite selectNumberSprite_;
		[SerializeField]
		private ShortageMoneyAnimation shortageMoneyAnim_;
		[SerializeField]
		private UISpriteAnimationEx reflectionAnim_;

		private GameObject mGo_;
		private Transform mTrans_;

		/*-----properties-----*/

		public PlayerCostumeInfo PlayerCostumeInfo_
		{
			get; set;
		}

		public string CostumeTextureLoadKey_
		{
			get; set;
		}

		public override GameObject CachedGameObject_
		{
			get
			{
				if (!mGo_)
				{
					mGo_ = gameObject;
				}
				return mGo_;
			}
		}

		public override Transform CachedTransform_
		{
			get
			{
				if (!mTrans_)
				{
					mTrans_ = transform;
				}
				return mTrans_;
			}
		}

		public override Vector2 Size_
		{
			// A new value is returned on each read; the drag panel's hit test and visibility
			// checks use it, whatever size the sprites have.
			get { return new Vector2(220.0f, 220.0f); }
		}

		public UITexture CostumeTexture_
		{
			get { return costumeTexture_; }
		}

		public UISprite RaritySprite_
		{
			get { return raritySprite_; }
		}

		public UISprite StarSprite_
		{
			get { return starSprite_; }
		}

		public UISprite ProtectSprite_
		{
			get { return protectSprite_; }
		}

		public UISprite NewSprite_
		{
			get { return newSprite_; }
		}

		public UISprite UnitSprite_
		{
			get { return unitSprite_; }
		}

		public UISprite UseSprite_
		{
			get { return useSprite_; }
		}

		public UILabel PointBaseLabel_
		{
			get { return pointBaseLabel_; }
		}

		public UILabel PointMainLabel_
		{
			get { return pointMainLabel_; }
		}

		public UILabel AbilityBaseLabel_
		{
			get { return abilityBaseLabel_; }
		}

		public UILabel AbilityMainLabel_
		{
			get { return abilityMainLabel_; }
		}

		public UISprite SelectSprite_
		{
			get { return selectSprite_; }
		}

		public UISprite SelectNumberSprite_
		{
			get { return selectNumberSprite_; }
		}

		/// <summary>
		/// 非永続的(タップ、ドラッグ終了までしか残らない) 指定してよい。
		/// </summary>
		public Action<AllCostumeIconCell> NormalTapAction_
		{
			get; set;
		}

		/// <summary>
		/// 非永続的(タップ、ドラッグ終了までしか残らない) 指定してよい。
		/// </summary>
		public Action<AllCostumeIconCell> LongTapAction_
		{
			get; set;
		}

		public UISpriteAnimationEx ReflectionAnim_
		{
			get { return reflectionAnim_; }
		}

		/*-----unity methods-----*/

		void Awake()
		{
			mGo_ = gameObject;
			mTrans_ = transform;
		}

		/*-----public methods-----*/

		public void SetDepth(int baseDepth)
		{
			// Each widget gets baseDepth plus its own offset, so the parts keep their stacking
			// order while whole icons can be layered by choosing baseDepth.
			costumeTexture_.depth = baseDepth + DepthConst.Icon.Costume.CostumeSprite;
			selectSprite_.depth = baseDepth + DepthConst.Icon.Costume.SelectSprite;
			selectNumberSprite_.depth = baseDepth + DepthConst.Icon.Costume.SelectNumberSprite;
			raritySprite_.depth = baseDepth + DepthConst.Icon.Costume.RaritySprite;
			unitSprite_.depth = baseDepth + DepthConst.Icon.Costume.UnitSprite;
			starSprite_.depth = baseDepth + DepthConst.Icon.Costume.StarSprite;
			protectSprite_.depth = baseDepth + DepthConst.Icon.Costume.ProtectSprite;
			useSprite_.depth = baseDepth + DepthConst.Icon.Costume.UseSprite;
			pointBaseLabel_.depth = baseDepth + DepthConst.Icon.Costume.PointBaseLabel;
			pointMainLabel_.depth = baseDepth + DepthConst.Icon.Costume.PointMainLabel;
			abilityBaseLabel_.depth = baseDepth + DepthConst.Icon.Costume.AbilityBaseLabel;
			abilityMainLabel_.depth = baseDepth + DepthConst.Icon.Costume.AbilityMainLabel;
			newSprite_.depth = baseDepth + DepthConst.Icon.Costume.NewSprite;
		}

		/*-----end-----*/

		public void StartShortageMonayAnimation()
		{
			shortageMoneyAnim_.StartAnimation();
		}

		public void StopShortageMoneyAnimation()
		{
			shortageMoneyAnim_.StopAnimation();
		}

		public void SetSelectSpriteActive(bool active)
		{
			// Shows or hides the overlay and its number together.
			selectSprite_.gameObject.SetActive(active);
			selectNumberSprite_.gameObject.SetActive(active);
		}

		public void SetUnSelectable()
		{
			// Shows the overlay without a number; since Selectable reads only the overlay, the
			// cell then reports not selectable, just as a numbered selected cell does.
			selectSprite_.gameObject.SetActive(true);
			selectNumberSprite_.gameObject.SetActive(false);
		}

		public void SetSelectNumber(int number)
		{
			// The number is appended to the sprite name, so 3 gives "CountIconPink_3";
			// MakePixelPerfect then resizes the widget to the new sprite.
			selectNumberSprite_.spriteName = "CountIconPink_" + number;
			selectNumberSprite_.MakePixelPerfect();
		}

		public bool Selectable()
		{
			// Reads activeSelf, so an inactive parent does not change the answer.
			return !selectSprite_.gameObject.activeSelf;
		}

		public void ChangeCardTexture()
		{
			// The texture is loaded by the costume id as a string, so PlayerCostumeInfo_ must be
			// set before this call.
			costumeTexture_.LoadTexture(PlayerCostumeInfo_.MasterCostume.Costume_id.ToString(), null, null, null);
		}

		public void RemoveCardTexture()
		{
		}
	}
}
