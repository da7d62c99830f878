/*
 * Drives the screen that confirms evolving a base girl card with either a second girl card or an
 * evolve item as the material, read from GirlsScene.girlsData.GirlAdvanceData_. On activation it
 * picks which material panel to show and schedules delayed setters that fill the current and
 * resulting level and affection values. Once activation completes it binds the decision button and
 * fades the content in. Pressing it may open a confirmation popup, then sends the card-evolve API
 * request, finds the evolved card in the refreshed card list, downloads its assets and moves to
 * the advance animation display. The isApiCall_ flag is shared across these steps so that only one
 * request runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Valdezo.Card;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using UnityEngine;
namespace Valdezo.Scene.Home.Girls.Advance
{
	public class AdvanceInfoDisplay : DisplayBase
	{
		/// <summary>
		/// Inspector-bound widgets for the panel shown when another girl card is the material; only
		/// its root sprite is toggled, in OnActivateStart.
		/// </summary>
		[System.Serializable]
		public struct MaterialGirlObjects
		{
			public ButtonObject parentButton_;

			public MaterialGirlIcon materialGirlIcon_;

			public GirlsCharacterName materialGirlCharacterName_;

			public UILabel materialLevelLabel_;

			public GirlsFavoriteHeart materialFavorite_;

			public UILabel materialFavoriteLabel_;

			public UIWidget materialContainer_;

			public UIButton decisionButton_;
		}

		/// <summary>
		/// Inspector-bound widgets for the panel shown when an evolve item is the material,
		/// including the owned and required counts.
		/// </summary>
		[System.Serializable]
		public struct MaterialItemObjects
		{
			public ButtonObject parentButton_;

			public UITextureCacher itemIcon_;

			public UILabel needItemCountHeaderLabel_;

			public UILabel needItemCountLabel_;

			public UILabel haveItemCountHeaderLabel_;

			public UILabel haveItemCountLabel_;

			public UIButton decisionButton_;
		}

		private const string EvolveItemTextureKey = "MaterialTexture";
		/// <summary>
		/// Found in the parent hierarchy during OnAwake; it supplies the player info bar, the
		/// shared fade utility and the popups used here.
		/// </summary>
		private GirlsScene displayManager_;
		private GameObject CachedGameObject_;
		[SerializeField]
		private MaterialGirlCard materialGirlCard_;
		[SerializeField]
		private GirlsCharacterName baseGirlCharacterName_;
		[SerializeField]
		private UILabel currentLevelLabel_;
		[SerializeField]
		private UILabel resultLevelLabel_;
		[SerializeField]
		private UIWidget levelContainer_;
		[SerializeField]
		private GirlsFavoriteHeart currentFavorite_;
		[SerializeField]
		private UILabel currentFavoriteLabel_;
		[SerializeField]
		private GirlsFavoriteHeart resultFavorite_;
		[SerializeField]
		private UILabel resultFavoriteLabel_;
		[SerializeField]
		private UIWidget favoriteContainer_;
		[SerializeField]
		private MaterialGirlObjects materialGirlObjects_;
		[SerializeField]
		private MaterialItemObjects materialItemObjects_;
		[SerializeField]
		private UIWidget fadeContainer_;
		/// <summary>
		/// Set when the decision button is accepted and cleared on every path that ends without a
		/// transition (cancelled popup, no material, empty response), so that repeated taps cannot
		/// send a second evolve request.
		/// </summary>
		private bool isApiCall_;

		protected override GameManager.Displays Displays_
		{
			get
			{
				return GameManager.Displays.GirlsAdvanceInfo;
			}
		}

		private void OnDestroy()
		{
			// Releases the textures that SetMaterialItemStatus loads under the same container key.
			TextureCacher.ClearByKey("MaterialTexture");
		}

		protected override void OnAwake()
		{
			// Content starts invisible and is faded in by ShowFadeContainer after activation
			// completes.
			fadeContainer_.alpha = 0f;
			CachedGameObject_ = base.gameObject;
			displayManager_ = NGUITools.FindInParents<GirlsScene>(CachedGameObject_);
		}

		public override IEnumerator OnDeactivateStart()
		{
			yield break;
		}

		public override IEnumerator OnDeactivateComplete()
		{
			fadeContainer_.alpha = 0f;
			// Resets the flag here as well, so a stale in-flight state cannot block the button the
			// next time the display opens.
			displayManager_.GirlsPlayerInfo_.Deactivate();
			isApiCall_ = false;
			yield break;
		}

		public override IEnumerator OnActivateStart()
		{
			isApiCall_ = false;
			this.displayManager_.GirlsPlayerInfo_.Activate(true, false, false, true);
			// The cost shown in the player info bar comes from the base girl's rarity, so
			// BaseGirl_ must already be set when this display activates.
			this.displayManager_.GirlsPlayerInfo_.SetGeneralGal(GetNecessaryGal());
			this.displayManager_.GirlsPlayerInfo_.UpdateGirlsPlayerInfo(-1);
			// The setters run through Invoke with a 0.1 s delay and are named by string, so
			// renaming any of those methods would silently stop it from running.
			Invoke("SetBaseGirlStatus", 0.1f);
			// A material girl takes precedence over a material item; with neither, both panels and
			// the result affection block stay hidden and only the base girl's status is filled.
			if (GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_ != null)
			{
				materialGirlObjects_.parentButton_.Sprite_.cachedGameObject.SetActive(true);
				materialItemObjects_.parentButton_.Sprite_.cachedGameObject.SetActive(false);
				Invoke("SetBaseGirlResultStatus", 0.1f);
				Invoke("SetMaterialGirlStatus", 0.1f);
			}
			else if (GirlsScene.girlsData.GirlAdvanceData_.MaterialItem_ != null)
			{
				materialGirlObjects_.parentButton_.Sprite_.cachedGameObject.SetActive(false);
				materialItemObjects_.parentButton_.Sprite_.cachedGameObject.SetActive(true);
				Invoke("SetBaseGirlResultStatus", 0.1f);
				Invoke("SetMaterialItemStatus", 0.1f);
			}
			else
			{
				materialGirlObjects_.parentButton_.Sprite_.cachedGameObject.SetActive(false);
				materialItemObjects_.parentButton_.Sprite_.cachedGameObject.SetActive(false);
				favoriteContainer_.gameObject.SetActive(false);
			}
			string[] messageArr = new string[1] { Localization.Get("GirlsAdvanceInfo_Message") };
			this.Marquee_.setMarqueeText(messageArr, new Vector4(0f, 969f, 1920f, 112f), new Vector3(0.75f, 0.2f, 0.8f), 0f, 1920f, Marquee.textType.Text, Marquee.textAline.Center, Marquee.actionType.Non, 1, 0, 34);
			this.Marquee_.setActivate(true);
			yield break;
		}

		public override IEnumerator OnActivateComplete()
		{
			// Binding happens only after activation finishes, so the decision button has no
			// handler during the transition.
			SetDecisionButton();
			Invoke("ShowFadeContainer", 0.1f);
			yield break;
		}

		private void SetDecisionButton()
		{
			// Only the decision button of the panel that is actually visible gets the handler;
			// with no material neither is bound.
			if (GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_ != null)
			{
				EventDelegate.Set(materialGirlObjects_.decisionButton_.onClick, OnAdvanceButton);
			}
			else if (GirlsScene.girlsData.GirlAdvanceData_.MaterialItem_ != null)
			{
				EventDelegate.Set(materialItemObjects_.decisionButton_.onClick, OnAdvanceButton);
			}
		}

		private void ShowFadeContainer()
		{
			displayManager_.GirlsUtility_.FadeContainerAnimation(fadeContainer_, 1f, 0.05f);
		}

		/// <summary>
		/// Returns at most two owned cards of the base girl's group with a higher evolve level. It
		/// keeps the first such card and then stops at the first one whose level differs from it,
		/// skipping further cards at the first card's level. For example, with base level 1 and
		/// owned cards at levels 3, 3, 2, it keeps 3 and 2 and returns them sorted as 2, 3.
		/// </summary>
		private List<PlayerCardInfo> GetEvolveCardList()
		{
			List<PlayerCardInfo> cardList = DataManager.PlayerData.CardList;
			List<PlayerCardInfo> list = new List<PlayerCardInfo>();
			PlayerCardInfo baseGirl_ = GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_;
			if (baseGirl_ == null)
			{
				Log.Error("PlayerCardInfo was not found.");
				return list;
			}
			for (int i = 0; i < cardList.Count; i++)
			{
				// Cards from another group, or at an equal or lower evolve level, are ignored.
				if (baseGirl_.MasterCard.Group_id != cardList[i].MasterCard.Group_id || baseGirl_.MasterCard.Evolve_level >= cardList[i].MasterCard.Evolve_level)
				{
					continue;
				}
				if (list.Count == 0)
				{
					list.Add(cardList[i]);
				}
				else if (list[0].MasterCard.Evolve_level != cardList[i].MasterCard.Evolve_level)
				{
					list.Add(cardList[i]);
					break;
				}
			}
			if (2 <= list.Count)
			{
				list = new List<PlayerCardInfo>(SortEvolveList(list));
			}
			return list;
		}

		/// <summary>
		/// Reads the base girl directly with no null check.
		/// </summary>
		private int GetNecessaryGal()
		{
			return GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_.MasterCardRarity.Evolve_money;
		}

		/// <summary>
		/// Fills the base girl card, name, current level and current affection. The result level
		/// keeps the current level over the Level_end of the first master card, in MasterData
		/// order, that shares the group and has a higher evolve level; if none matches, the result
		/// label keeps its previous text.
		/// </summary>
		private void SetBaseGirlStatus()
		{
			PlayerCardInfo baseGirl_ = GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_;
			if (baseGirl_ == null)
			{
				Log.Error("PlayerCardInfo was not found.");
				return;
			}
			materialGirlCard_.SetCard(baseGirl_, false, false, OnGirlCardTap, OnGirlCardLongTap, null, true);
			currentLevelLabel_.text = baseGirl_.CardInfo.Level.ToString() + "/" + baseGirl_.MasterCard.Level_end.ToString();
			baseGirlCharacterName_.SetGirlName(baseGirl_, false, false);
			currentFavorite_.SetFavoriteParameter(baseGirl_.CardInfo.Friendly, baseGirl_.MasterCard.Friendly_max, baseGirl_.MasterCard.Evolve_level, 0, false);
			currentFavoriteLabel_.text = baseGirl_.CardInfo.Friendly.ToString() + "/" + baseGirl_.MasterCard.Friendly_max.ToString();
			// The number label is placed 10 units past the right end of the heart gauge so that it
			// follows the gauge's width.
			currentFavoriteLabel_.transform.localPosition = currentFavorite_.GetRightEndPosition(10f);
			foreach (MasterCard item in DataManager.MasterData.MasterCard)
			{
				if (baseGirl_.MasterCard.Group_id == item.Group_id && baseGirl_.MasterCard.Evolve_level < item.Evolve_level)
				{
					resultLevelLabel_.text = baseGirl_.CardInfo.Level.ToString() + "/" + item.Level_end.ToString();
					break;
				}
			}
		}

		/// <summary>
		/// Predicts the base girl's affection after evolving: her current affection plus the
		/// material girl's affection, capped at the Friendly_max of the first higher master card of
		/// her group. For example, 80 plus 50 with a max of 100 shows 100/100. With an item as the
		/// material the added amount is 0.
		/// </summary>
		private void SetBaseGirlResultStatus()
		{
			PlayerCardInfo baseGirl_ = GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_;
			PlayerCardInfo materialGirl_ = GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_;
			int num = 0;
			if (materialGirl_ != null)
			{
				num = materialGirl_.CardInfo.Friendly;
			}
			foreach (MasterCard item in DataManager.MasterData.MasterCard)
			{
				// Only the first master card that matches the group and has a higher evolve level
				// is used; if none matches, the favorite container is not activated here.
				if (baseGirl_.MasterCard.Group_id != item.Group_id || baseGirl_.MasterCard.Evolve_level >= item.Evolve_level)
				{
					continue;
				}
				favoriteContainer_.gameObject.SetActive(true);
				int num2 = baseGirl_.CardInfo.Friendly + num;
				int friendly_max = item.Friendly_max;
				if (friendly_max < num2)
				{
					num2 = friendly_max;
				}
				// The gauge is drawn for the base evolve level plus one, the level expected after
				// this evolution.
				resultFavorite_.SetFavoriteParameter(num2, friendly_max, baseGirl_.MasterCard.Evolve_level + 1, 0, false);
				resultFavoriteLabel_.text = num2.ToString() + "/" + friendly_max.ToString();
				resultFavoriteLabel_.transform.localPosition = resultFavorite_.GetRightEndPosition(10f);
				break;
			}
		}

		private void SetMaterialGirlStatus()
		{
			// Tapping the panel itself returns to material selection, separate from the decision
			// button bound in SetDecisionButton.
			EventDelegate.Set(materialGirlObjects_.parentButton_.Button_.onClick, OnMaterialSelectButton);
			materialGirlObjects_.materialContainer_.gameObject.SetActive(true);
			PlayerCardInfo material_girl = GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_;
			materialGirlObjects_.materialGirlIcon_.PlayerCardInfo_ = material_girl;
			materialGirlObjects_.materialLevelLabel_.text = material_girl.CardInfo.Level.ToString() + "/" + material_girl.MasterCard.Level_end.ToString();
			MaterialGirlIconBuilder.SetIconInformation(materialGirlObjects_.materialGirlIcon_, false, false, OnPartnerTap, OnPartnerLongTap, null, false, true);
			materialGirlObjects_.materialGirlCharacterName_.SetGirlName(GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_, false, false);
			materialGirlObjects_.materialFavorite_.SetFavoriteParameter(material_girl.CardInfo.Friendly, material_girl.MasterCard.Friendly_max, material_girl.MasterCard.Evolve_level, 0, false);
			materialGirlObjects_.materialFavoriteLabel_.text = material_girl.CardInfo.Friendly.ToString() + "/" + material_girl.MasterCard.Friendly_max.ToString();
			materialGirlObjects_.materialFavoriteLabel_.transform.localPosition = materialGirlObjects_.materialFavorite_.GetRightEndPosition(10f);
		}

		private void SetMaterialItemStatus()
		{
			EventDelegate.Set(materialItemObjects_.parentButton_.Button_.onClick, OnMaterialSelectButton);
			GirlAdvanceData.PlayerEvolveItemInfo materialItem_ = GirlsScene.girlsData.GirlAdvanceData_.MaterialItem_;
			// The required count depends on the item's terms and rarity, and it is shown next to
			// the owned count for comparison.
			int needEvolveItemCount = GirlsScene.girlsData.GirlAdvanceData_.GetNeedEvolveItemCount(materialItem_.masterItemTerms_, (Rarity)materialItem_.masterItem_.Rarity);
			materialItemObjects_.itemIcon_.ContainerKey_ = "MaterialTexture";
			materialItemObjects_.itemIcon_.LoadTexture(26.ToString(), materialItem_.masterItem_.Card_evolve_item_id.ToString(), null, null);
			materialItemObjects_.haveItemCountHeaderLabel_.text = Localization.Get("GirlsEvolveItem_HeaderHaveNum");
			materialItemObjects_.needItemCountHeaderLabel_.text = Localization.Get("GirlsEvolveItem_HeaderNeedNum");
			materialItemObjects_.haveItemCountLabel_.text = materialItem_.itemInfo_.Count.ToString();
			materialItemObjects_.needItemCountLabel_.text = needEvolveItemCount.ToString();
		}

		/// <summary>
		/// The comparer sorts by evolve level in descending order; the default isAsc then reverses
		/// the list so that it is ascending. The list passed in is sorted in place and returned.
		/// </summary>
		private List<PlayerCardInfo> SortEvolveList(List<PlayerCardInfo> list, bool isAsc = true)
		{
			list.Sort((PlayerCardInfo g0, PlayerCardInfo g1) => g1.MasterCard.Evolve_level - g0.MasterCard.Evolve_level);
			if (isAsc)
			{
				list.Reverse();
			}
			return list;
		}

		private void SaveVoice(PlayerCardInfo card)
		{
			// Clears the cached voices for the card's group so that voices are loaded again for
			// the evolved card.
			Singleton<CardVoiceLibraryManager>.Instance.CacheResetBy(card.MasterCard.Group_id);
		}

		private void StartAdvanceEvent()
		{
			GirlAdvanceData girlAdvanceData_ = GirlsScene.girlsData.GirlAdvanceData_;
			// Values from before evolution are stored ahead of the request so that the later
			// display can compare them with the evolved card.
			girlAdvanceData_.beforeMaxLevel = girlAdvanceData_.BaseGirl_.MasterCard.Level_end;
			girlAdvanceData_.beforeFavorite = girlAdvanceData_.BaseGirl_.CardInfo.Friendly;
			girlAdvanceData_.beforeMaxFavorite = girlAdvanceData_.BaseGirl_.MasterCard.Friendly_max;
			RequestCardEvolve requestCardEvolve = new RequestCardEvolve();
			requestCardEvolve.BasePlayerCardId = GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_.CardInfo.PlayerCardId.ToString();
			// The request carries either a material card id or an evolve item id, in the same
			// precedence as the display.
			if (GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_ != null)
			{
				requestCardEvolve.MaterialPlayerCardId = GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_.CardInfo.PlayerCardId.ToString();
			}
			else if (GirlsScene.girlsData.GirlAdvanceData_.MaterialItem_ != null)
			{
				requestCardEvolve.CardEvolveItemId = GirlsScene.girlsData.GirlAdvanceData_.MaterialItem_.itemInfo_.CardEvolveItemId;
			}
			// The request is sent only with a base id and one kind of material; otherwise the busy
			// flag is released so that the button works again.
			if (requestCardEvolve.BasePlayerCardId != string.Empty && (requestCardEvolve.MaterialPlayerCardId != string.Empty || requestCardEvolve.CardEvolveItemId != 0))
			{
				// Cleared before the call so that CompleteAdvanceEvent can tell from a null value
				// that no response arrived for this request.
				DataManager.ResponseCardEvolve = null;
				Singleton<ApiManager>.Instance.CardEvolve(requestCardEvolve, CompleteAdvanceEvent);
			}
			else
			{
				isApiCall_ = false;
				Log.Debug("Data of evolution was empty.");
			}
		}

		private void CompleteAdvanceEvent()
		{
			// Without evolve info the flow stops here and the button becomes usable again.
			if (DataManager.ResponseCardEvolve == null || DataManager.ResponseCardEvolve.EvolveInfo == null)
			{
				isApiCall_ = false;
				return;
			}
			GirlAdvanceData girlAdvanceData_ = GirlsScene.girlsData.GirlAdvanceData_;
			List<PlayerCardInfo> cardList = DataManager.PlayerData.CardList;
			// The evolved card is looked up again by PlayerCardId in the card list, which holds
			// the post-evolve data, instead of reusing the BaseGirl_ object.
			for (int i = 0; i < cardList.Count; i++)
			{
				if (cardList[i].CardInfo.PlayerCardId == girlAdvanceData_.BaseGirl_.CardInfo.PlayerCardId)
				{
					girlAdvanceData_.ResultGirl_ = cardList[i];
					break;
				}
			}
			girlAdvanceData_.EvolveInfo_ = DataManager.ResponseCardEvolve.EvolveInfo;
			SaveVoice(girlAdvanceData_.ResultGirl_);
			// Assets for the evolved card are downloaded before the fade to the animation display,
			// which starts only in the download callback.
			GameObjectDownLoader gameObjectDownLoader = base.gameObject.AddComponent<GameObjectDownLoader>();
			gameObjectDownLoader.Initialize(girlAdvanceData_.ResultGirl_.CardInfo.CardId, true, true);
			gameObjectDownLoader.Execute(delegate
			{
				GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GirlsAdvanceAnimation, Color.black, true);
			}, DownloadShow.Full);
		}

		private void OnGirlCardTap(MaterialGirlCard card)
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsAdvanceBaseSelect);
		}

		private void OnGirlCardLongTap(MaterialGirlCard card)
		{
			if (!(card == null))
			{
				CommonUIManager.Instance_.DetailPopUp_.OpenGirlDetailPopup(card.PlayerCardInfo_, null, false, 0);
			}
		}

		private void OnPartnerTap(MaterialGirlIcon icon)
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsAdvanceMaterialSelect);
		}

		private void OnPartnerLongTap(MaterialGirlIcon icon)
		{
			if (!(icon == null))
			{
				CommonUIManager.Instance_.DetailPopUp_.OpenGirlDetailPopup(icon.PlayerCardInfo_, null, false, 1);
			}
		}

		private void OnMaterialSelectButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsAdvanceMaterialSelect);
		}

		private void OnAdvanceButton()
		{
			// Ignored while a request or confirmation is pending.
			if (!isApiCall_)
			{
				isApiCall_ = true;
				MainSoundManager.Instance_.PlaySE(SeConst.Ok);
				bool isOpenFavorite = false;
				bool isOpenGrowth = false;
				List<PlayerCardInfo> list = new List<PlayerCardInfo>(GetEvolveCardList());
				// Owning a higher-form card of the same group triggers the affection warning in
				// the confirmation popup.
				if (0 < list.Count)
				{
					isOpenFavorite = true;
				}
				// A material girl above level 1 triggers the growth warning. She is added to the
				// warned list only when there are no higher-form cards, so the list holds either
				// the evolve cards or the material girl.
				if (GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_ != null && GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_.CardInfo.Level > 1)
				{
					if (!isOpenFavorite)
					{
						list.Add(GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_);
					}
					isOpenGrowth = true;
				}
				if (isOpenFavorite || isOpenGrowth)
				{
					// Confirming continues with StartAdvanceEvent; cancelling only releases the
					// busy flag.
					displayManager_.GirlsPopup_.OpenEvolutionConfirmationPopup(list, isOpenFavorite, isOpenGrowth, StartAdvanceEvent, delegate
					{
						isApiCall_ = false;
					});
				}
				else
				{
					// With nothing to warn about, the request is sent without a popup.
					StartAdvanceEvent();
				}
			}
		}
	}
}
