/*
 * Holds references to the sprites, labels, texture and animations of one girl card icon and
 * exposes them through read-only properties for the code that fills them. It also caches its
 * GameObject and Transform and loads the round icon texture chosen from PlayerCardInfo_.
 */
using System;
using UnityEngine;
using Valdezo.Utility;
using Valdezo.Common;
using Valdezo.Scene.Home.Girls;

namespace Valdezo.ScrollView
{
	public class AllGirlIconCell : AbstractValdezoCell
	{
		private const string AllGirlIcon_ = "AllGirlIcon";

		/// <summary>
		/// Three row heights, 225 apart, for icons stacked vertically in a scroll view.
		/// </summary>
		public  static readonly float UpperIconPosY = 550; //上段アイコン位置Y
		public  static readonly float CenterIconPosY = 325; //中段アイコン位置Y
		public  static readonly float LowerIconPosY = 100; //下段アイコン位置Y
		/// <summary>
		/// At 340 apart, columns of 260-wide cells, as given by Size_, leave an 80-unit gap between
		/// icons.
		/// </summary>
		public  static readonly float DistanceX = 340;     //アイコン間の横幅距離
		public  static readonly int   MaxHeartCount = 5;
		//GirlIconTextureの親となるGameObject
		[SerializeField] private GameObject parentObjNormal_;
		[SerializeField] private GameObject parentObjEvolveItem_;

		[SerializeField] private UISprite frameSprite_;
		[SerializeField] private UISprite raritySprite_;
		[SerializeField] private UISprite starSprite_;
		[SerializeField] private UISprite protectSprite_;
		[SerializeField] private UISprite newSprite_;
		[SerializeField] private UISprite supportSprite_;
		[SerializeField] private UISprite unitSprite_;
		[SerializeField] private UISprite fullHeartSprite_;
		[SerializeField] private UISprite emptyHeartSprite_;
		[SerializeField] private UILabel abilityLevelLabel_;
		[SerializeField] private UILabel abilityLevelLabelBack_;
		[SerializeField] private UILabel abilityTypeLabel_;
		[SerializeField] private UILabel abilityTypeLabelBack_;
		[SerializeField] private UILabel pointLabel_;
		[SerializeField] private UILabel pointLabelBack_;
		[SerializeField] private UISprite selectSprite_;
		[SerializeField] private UISprite selectNumberSprite;
		[SerializeField] private UITextureCacher girlTexture_;
		[SerializeField] private ShortageMoneyAnimation shortageMoneyAnim_;
		[SerializeField] private UISpriteAnimationEx reflectionAnim_;

		/// <summary>
		/// Filled in Awake; the properties re-fetch them if they are read earlier or the reference
		/// has been destroyed, since the test uses Unity's null check.
		/// </summary>
		private GameObject mGo_ = null;
		private Transform mTrans_ = null;

		public PlayerCardInfo PlayerCardInfo_ { get; set; }
		public int HeartSpriteWidth_ { get; set; }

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

		/// <summary>
		/// A fixed 260 by 260, not measured from the sprites.
		/// </summary>
		public override Vector2 Size_
		{
			get { return new Vector2(260f, 260f); }
		}

		public GameObject ParentObjNormal_ { get { return parentObjNormal_; } }
		public GameObject ParentObjEvolveItem_ { get { return parentObjEvolveItem_; } }
		public UISprite FrameSprite_ { get { return frameSprite_; } }
		public UISprite RaritySprite_ { get { return raritySprite_; } }
		public UISprite StarSprite_ { get { return starSprite_; } }
		public UISprite ProtectSprite_ { get { return protectSprite_; } }
		public UISprite NewSprite_ { get { return newSprite_; } }
		public UISprite SupportSprite_ { get { return supportSprite_; } }
		public UISprite UnitSprite_ { get { return unitSprite_; } }
		public UISprite FullHeartSprite_ { get { return fullHeartSprite_; } }
		public UISprite EmptyHeartSprite_ { get { return emptyHeartSprite_; } }
		public UILabel AbilityLevelLabel_ { get { return abilityLevelLabel_; } }
		public UILabel AbilityLevelLabelBack_ { get { return abilityLevelLabelBack_; } }
		public UILabel AbilityTypeLabel_ { get { return abilityTypeLabel_; } }
		public UILabel AbilityTypeLabelBack_ { get { return abilityTypeLabelBack_; } }
		public UILabel PointLabel_ { get { return pointLabel_; } }
		public UILabel PointLabelBack_ { get { return pointLabelBack_; } }
		public UISprite SelectSprite_ { get { return selectSprite_; } }
		public UISprite SelectNumberSprite_ { get { return selectNumberSprite; } }
		public UISpriteAnimationEx ReflectionAnim_ { get { return reflectionAnim_; } }

		private void Awake()
		{
			mGo_ = gameObject;
			mTrans_ = transform;
		}

		/// <summary>
		/// Plays the shortage animation on the referenced ShortageMoneyAnimation component.
		/// </summary>
		public void StartShortageMonayAnimation()
		{
			shortageMoneyAnim_.StartAnimation();
		}

		/// <summary>
		/// Logs an error and leaves the texture unchanged when no card is set. Evolve-item icons
		/// use the RewardRound format with a fixed key, and every other icon uses GirlsRoundIcon
		/// keyed by the card id. No completion callback is given in either case.
		/// </summary>
		public void ChangeGirlTexture()
		{
			if (PlayerCardInfo_ == null)
			{
				Valdezo.Debug.Log.Error("ChangeGirlTexture:No PlayerCardInfo was found");
				return;
			}

			if (PlayerCardInfo_.GirlIconSpecialType_ == GirlIconSpecialType.EvolveItem)
			{
				girlTexture_.format = Format.RewardRound;
				girlTexture_.LoadTexture(26.ToString(), "0", (Action<string>)null, (TextureCacherLoadOption)null);
			}
			else
			{
				girlTexture_.format = Format.GirlsRoundIcon;
				girlTexture_.LoadTexture(PlayerCardInfo_.CardInfo.CardId.ToString(), (Action<string>)null, (Action)null, (TextureCacherLoadOption)null);
			}
		}

		/// <summary>
		/// Every destroyed cell clears the same shared AllGirlIcon_ key in TextureCacher.
		/// </summary>
		private void OnDestroy()
		{
			TextureCacher.ClearByKey(AllGirlIcon_);
		}
	}
}
