/*
 * Holds one card icon's sprites, labels and cached girl texture, and routes touch input to
 * callbacks supplied from outside. A builder sets PlayerCardInfo_, fills the visuals, then calls
 * SetAction. ChangeGirlTexture reads PlayerCardInfo_, so the card must be assigned before it runs.
 * The click, long-click and swipe handlers each pass this icon back to their stored delegate, so
 * one handler can serve many icons. On destruction the icon clears a texture cache entry under a
 * fixed key that every instance shares.
 */
using Valdezo.Debug;
using Valdezo.Scene.Common.UI;
using Valdezo.Utility;
using System;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls
{
	public class MaterialGirlIcon : UiTouchForSwipe
	{
		private const string MaterialGirlIcon_ = "MaterialGirlIcon";

		public PlayerCardInfo PlayerCardInfo_
		{
			get;
			set;
		}

		public int Id_
		{
			get;
			set;
		}

		[SerializeField]
		private UISprite noSprite_;

		public UISprite NoSprite_
		{
			get { return this.noSprite_; }
		}

		[SerializeField]
		private UIWidget iconContainer_;

		public UIWidget IconContainer_
		{
			get { return this.iconContainer_; }
		}

		[SerializeField]
		private UISprite frameSprite_;

		public UISprite FrameSprite_
		{
			get { return this.frameSprite_; }
		}

		[SerializeField]
		private UISprite raritySprite_;

		public UISprite RaritySprite_
		{
			get { return this.raritySprite_; }
		}

		[SerializeField]
		private UISprite starSprite_;

		public UISprite StarSprite_
		{
			get { return this.starSprite_; }
		}

		[SerializeField]
		private UILabel levelLabel_;

		public UILabel LevelLabel_
		{
			get { return this.levelLabel_; }
		}

		[SerializeField]
		private UILabel levelLabelBack_;

		public UILabel LevelLabelBack_
		{
			get { return this.levelLabelBack_; }
		}

		[SerializeField]
		private Valdezo.Common.UITextureCacher girlTexture_;

		/// <summary>
		/// Exposed as a UITexture even though the field is a UITextureCacher; only this class calls
		/// the cacher's loading method on it, in ChangeGirlTexture.
		/// </summary>
		public UITexture GirlTexture_
		{
			get { return this.girlTexture_; }
		}

		[SerializeField]
		private UISpriteAnimationEx reflectionAnim_;

		public UISpriteAnimationEx ReflectionAnim_
		{
			get { return this.reflectionAnim_; }
		}

		/// <summary>
		/// Null until SetAction runs; each handler below checks for null, so an icon with no
		/// callbacks simply ignores that input.
		/// </summary>
		private Action<MaterialGirlIcon> tapAction_;
		private Action<MaterialGirlIcon> longTapAction_;
		private Action<MaterialGirlIcon> swipeAction_;

		/// <summary>
		/// Draw order relies on higher depth drawing on top: placeholder, girl texture, frame,
		/// stars, rarity, then the back level label and the front level label at the top.
		/// Default 30 gives 30, 31, 32, 34, 35, 37, 36.
		/// </summary>
		public void SetDepth(int baseDepth = 30)
		{
			this.noSprite_.depth = baseDepth;
			this.girlTexture_.depth = baseDepth + 1;
			this.frameSprite_.depth = baseDepth + 2;
			this.starSprite_.depth = baseDepth + 4;
			this.raritySprite_.depth = baseDepth + 5;
			this.levelLabel_.depth = baseDepth + 7;
			// Sits one below the front label, so the front label always draws above it.
			this.levelLabelBack_.depth = baseDepth + 6;
		}

		/// <summary>
		/// Toggles only the renderers' enabled flags and leaves GameObjects active; the icon
		/// container and the reflection animation are not touched.
		/// </summary>
		public void SetVisible(bool isVisible)
		{
			this.noSprite_.enabled = isVisible;
			this.girlTexture_.enabled = isVisible;
			this.frameSprite_.enabled = isVisible;
			this.starSprite_.enabled = isVisible;
			this.raritySprite_.enabled = isVisible;
			this.levelLabel_.enabled = isVisible;
			this.levelLabelBack_.enabled = isVisible;
		}

		public void SetAction(Action<MaterialGirlIcon> tapAction, Action<MaterialGirlIcon> longTapAction, Action<MaterialGirlIcon> swipeAction)
		{
			this.tapAction_ = tapAction;
			this.longTapAction_ = longTapAction;
			this.swipeAction_ = swipeAction;
		}

		public void ChangeGirlTexture()
		{
			if (PlayerCardInfo_ == null)
			{
				Log.Error("ChangeGirlTexture:No PlayerCardInfo was found");
				return;
			}

			// The card id as decimal text is the texture key, e.g. card id 1203 loads under
			// "1203".
			girlTexture_.LoadTexture(PlayerCardInfo_.CardInfo.CardId.ToString());
		}




		public void OnClick()
		{
			if (tapAction_ != null)
			{
				tapAction_(this);
			}
		}

		public void OnLongClick()
		{
			if (longTapAction_ != null)
			{
				longTapAction_(this);
			}
		}

		public void OnSwipe()
		{
			if (swipeAction_ != null)
			{
				swipeAction_(this);
			}
		}

		private void OnDestroy()
		{
			// Every instance passes the same constant, so destroying any one icon clears that
			// single shared key.
			Valdezo.Common.TextureCacher.ClearByKey(MaterialGirlIcon_);
		}
	}
}
