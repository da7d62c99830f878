/*
 * Fills one row of the event ranking reward list from a ValdezoEventRewardRanking, either as a
 * reward cell or as a rank cell. A reward cell loads the reward texture into image1 and then calls
 * SetPrizeCount, which resets the icon through ImageInit and turns on one child group chosen by
 * gift type, writing the count into its label. Card rewards also get a rarity sprite and a frame
 * colour from their attribute. A rank cell hides image1 and the item label, shows the rank range,
 * and reads the next-point value from the ranking list held in DataManager. SetIcon walks that
 * same list and hands up to four matching rewards to image1 through image4.
 */
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Utility;

namespace Valdezo.Scene.EventScene
{
	public class RewardEventRankingParts : Valdezo.Scene.Common.UI.ScrollView.ScrollRowBase
	{
		[UnityEngine.SerializeField]
		private UILabel rankNum;

		[UnityEngine.SerializeField]
		private UILabel eventPointNum;

		[UnityEngine.SerializeField]
		private UITextureCacher image1;

		[UnityEngine.SerializeField]
		private UITextureCacher image2;

		[UnityEngine.SerializeField]
		private UITextureCacher image3;

		[UnityEngine.SerializeField]
		private UITextureCacher image4;

		[UnityEngine.SerializeField]
		private UITextureCacher rewardcard_;

		[UnityEngine.SerializeField]
		private UILabel itemLabel;

		[UnityEngine.SerializeField]
		private UnityEngine.GameObject rankNum_;

		/// <summary>
		/// A reward cell only ever uses image1. In that branch, ImageInit inside SetPrizeCount
		/// reactivates image1 and hides rankNum_, which undoes what the rank branch set when this
		/// row was last used as a rank cell.
		/// </summary>
		public void Setup(ValdezoEventRewardRanking reward, bool isRewardCell)
		{
			if (isRewardCell)
			{
				image1.LoadTexture(reward.RewardType.ToString(), reward.RewardId.ToString(), null, null);
				SetPrizeCount(image1, reward.RewardType, reward.RewardCount, reward.RewardId);
			}
			else
			{
				((UnityEngine.Component)image1).gameObject.SetActive(false);
				itemLabel.gameObject.SetActive(false);
				rankNum_.SetActive(true);
				// RankHigh is passed as min and RankLower as max. For example, RankHigh 1 and
				// RankLower 10 produce the text "1～10位".
				SetRankNum(reward.RankHigh, reward.RankLower);
				SetEventPoint(reward);
			}
		}

		private void SetRankNum(int min, int max)
		{
			rankNum.text = min.ToString() + "～" + max.ToString() + "位";
		}

		/// <summary>
		/// Scans the whole ranking list and, for each entry whose RankLower matches, overwrites the
		/// label with that entry's NextPoint. The last match therefore wins, and if nothing matches
		/// the label keeps whatever text it had before.
		/// </summary>
		private void SetEventPoint(ValdezoEventRewardRanking eventPoint)
		{
			// The enumerator is walked by hand and disposed in the finally block, so it is
			// released even if setting a label throws.
			System.Collections.Generic.List<ValdezoEventRewardRanking>.Enumerator enumerator = DataManager.ResponseEventrankingGetrewardrankingall.ValdezoEventRewardRanking.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ValdezoEventRewardRanking current = enumerator.Current;
					if (current.RankLower == eventPoint.RankLower)
					{
						eventPointNum.text = current.NextPoint.ToString();
					}
				}
			}
			finally
			{
				((System.IDisposable)enumerator).Dispose();
			}
		}

		/// <summary>
		/// Picks the entries that belong to the player's current event and share this reward's
		/// RankLower. Their order in the list sets which slot each one takes, through the running
		/// count.
		/// </summary>
		private void SetIcon(ValdezoEventRewardRanking reward)
		{
			int rankLower = reward.RankLower;
			int count = 0;
			System.Collections.Generic.List<ValdezoEventRewardRanking>.Enumerator enumerator = DataManager.ResponseEventrankingGetrewardrankingall.ValdezoEventRewardRanking.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					ValdezoEventRewardRanking current = enumerator.Current;
					if (current.EventId == DataManager.PlayerData.EventInfo.EventId && rankLower == current.RankLower)
					{
						SetPrizeIcon(count, current.RewardCount, current.RewardId, current.RewardType);
						// The count goes up for every match, including matches past the fourth, so
						// a fifth or later match reaches SetPrizeIcon's logging branch and is not
						// shown.
						count++;
					}
				}
			}
			finally
			{
				((System.IDisposable)enumerator).Dispose();
			}
		}

		/// <summary>
		/// Maps slot 0 to image1, 1 to image2, 2 to image3 and 3 to image4. Any higher slot only
		/// writes a debug log entry, and no icon changes.
		/// </summary>
		private void SetPrizeIcon(int count, int rewardCount, int rewardId, int rewardType)
		{
			if (count == 0)
			{
				image1.LoadTexture(rewardType.ToString(), rewardId.ToString(), null, null);
				SetPrizeCount(image1, rewardType, rewardCount, rewardId);
			}
			else if (count == 1)
			{
				image2.LoadTexture(rewardType.ToString(), rewardId.ToString(), null, null);
				SetPrizeCount(image2, rewardType, rewardCount, rewardId);
			}
			else if (count == 2)
			{
				image3.LoadTexture(rewardType.ToString(), rewardId.ToString(), null, null);
				SetPrizeCount(image3, rewardType, rewardCount, rewardId);
			}
			else if (count == 3)
			{
				image4.LoadTexture(rewardType.ToString(), rewardId.ToString(), null, null);
				SetPrizeCount(image4, rewardType, rewardCount, rewardId);
			}
			else
			{
				Valdezo.Debug.Log.Debug("マスターの報酬の種類がオーバーしています");
			}
		}

		/// <summary>
		/// Hides every reward-type child and the item label first, and turns a rank cell's layout
		/// back, so a reused row does not keep the group from the reward it showed before. The
		/// children GirlIcon, Costume, LuckStone and Money must exist under each icon, or Find
		/// returns null and the access throws.
		/// </summary>
		private void ImageInit(UITextureCacher icon)
		{
			icon.gameObject.SetActive(true);
			rankNum_.SetActive(false);
			itemLabel.gameObject.SetActive(false);
			((UnityEngine.Component)((UnityEngine.Component)icon).transform.Find("GirlIcon")).gameObject.SetActive(false);
			((UnityEngine.Component)((UnityEngine.Component)icon).transform.Find("Costume")).gameObject.SetActive(false);
			((UnityEngine.Component)((UnityEngine.Component)icon).transform.Find("LuckStone")).gameObject.SetActive(false);
			((UnityEngine.Component)((UnityEngine.Component)icon).transform.Find("Money")).gameObject.SetActive(false);
		}

		private void SetPrizeCount(UITextureCacher icon_, int rewardType, int count, int rewardId)
		{
			// If the integer converts to a type that no case handles, the switch does nothing. The
			// icon is then left in the all-hidden state that ImageInit produced.
			GiftItemType giftItemType = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(rewardType);
			// This must run before the switch. It hides all four child groups, so the case below
			// can turn on exactly one of them.
			ImageInit(icon_);
			UnityEngine.Transform transform = null;
			switch (giftItemType)
			{
			case GiftItemType.Card:
			{
				// A card reward is looked up through its master card to reach the character. The
				// character name and the count fill the localized card template.
				MasterCard masterCard = FindData.GetMasterCard(rewardId);
				MasterCharacter masterCharacter = FindData.GetMasterCharacter(masterCard.Character_id);
				transform = ((UnityEngine.Component)icon_).transform.Find("GirlIcon");
				((UnityEngine.Component)transform).gameObject.SetActive(true);
				((UnityEngine.Component)transform.Find("GirlTitle")).GetComponent<UILabel>().text = string.Format(Localization.Get("EventRanking_RewardCountCard"), masterCharacter.Character_name, count.ToString());
				// The card's Category is used as its attribute. SetCardRarityIcon casts the
				// attribute and rarity back to int for RaritySpriteConverter, and SetCardFrame
				// colours the frame from the same attribute.
				SetCardRarityIcon(icon_, ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(masterCard.Category), RarityConverter.ConvertRarityFromInt(masterCard.Rarity));
				SetCardFrame(icon_, ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(masterCard.Category));
				break;
			}
			case GiftItemType.Costume:
			{
				// A costume shows its master name and count in the Costume group's GirlTitle
				// label.
				MasterCostume masterCostume = FindData.GetMasterCostume(rewardId);
				transform = ((UnityEngine.Component)icon_).transform.Find("Costume");
				((UnityEngine.Component)transform).gameObject.SetActive(true);
				((UnityEngine.Component)transform.Find("GirlTitle")).GetComponent<UILabel>().text = string.Format(Localization.Get("EventRanking_RewardCountCostume"), masterCostume.Name, count.ToString());
				break;
			}
			// LuckStone, Gal and GachaPt rewards show the bare count in the PrizeNum label, with
			// no name. Gal and GachaPt share the Money group.
			case GiftItemType.LuckStone:
				transform = ((UnityEngine.Component)icon_).gameObject.transform.Find("LuckStone");
				((UnityEngine.Component)transform).gameObject.SetActive(true);
				((UnityEngine.Component)transform.Find("PrizeNum")).GetComponent<UILabel>().text = count.ToString();
				break;
			case GiftItemType.Gal:
				transform = ((UnityEngine.Component)icon_).gameObject.transform.Find("Money");
				((UnityEngine.Component)transform).gameObject.SetActive(true);
				((UnityEngine.Component)transform.Find("PrizeNum")).GetComponent<UILabel>().text = count.ToString();
				break;
			// Both material types reuse the Costume group with the simple template. Their name
			// comes from GetRewardName, looked up by type and id.
			case GiftItemType.AvatarMaterial:
			case GiftItemType.CostumeOverLimitMaterial:
				transform = ((UnityEngine.Component)icon_).gameObject.transform.Find("Costume");
				((UnityEngine.Component)transform).gameObject.SetActive(true);
				((UnityEngine.Component)transform.Find("GirlTitle")).GetComponent<UILabel>().text = string.Format(Localization.Get("EventRanking_RewardCountSimple"), FindData.GetRewardName(rewardType, rewardId), count.ToString());
				break;
			case GiftItemType.GachaPt:
				transform = ((UnityEngine.Component)icon_).gameObject.transform.Find("Money");
				((UnityEngine.Component)transform).gameObject.SetActive(true);
				((UnityEngine.Component)transform.Find("PrizeNum")).GetComponent<UILabel>().text = count.ToString();
				break;
			// Items write to the row-level itemLabel, not a child of the icon, which ImageInit
			// hides for the next reuse of the row. For example, a name plus count 3 gives "Name x3".
			case GiftItemType.Item:
			{
				((UnityEngine.Component)itemLabel).gameObject.SetActive(true);
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				stringBuilder.Append(FindData.GetMasterItem(rewardId).Name);
				stringBuilder.Append(" x");
				stringBuilder.Append(count);
				itemLabel.text = stringBuilder.ToString();
				break;
			}
			// LoveCrystal follows the same path as the material types: the Costume group, the
			// simple template, and a name from GetRewardName.
			case GiftItemType.LoveCrystal:
				transform = ((UnityEngine.Component)icon_).transform.Find("Costume");
				((UnityEngine.Component)transform).gameObject.SetActive(true);
				((UnityEngine.Component)transform.Find("GirlTitle")).GetComponent<UILabel>().text = string.Format(Localization.Get("EventRanking_RewardCountSimple"), FindData.GetRewardName(rewardType, rewardId), count.ToString());
				break;
			}
		}

		/// <summary>
		/// Each Plus constant holds the same sprite name as its base rarity. This matches
		/// RaritySpriteConverter, which sends a Plus rarity to the base rarity's sprite.
		/// </summary>
		private const string rarityBlueN_ = "img_rarity_n_blue";

		private const string rarityBlueNPlus_ = "img_rarity_n_blue";

		private const string rarityBlueR_ = "img_rarity_r_blue";

		private const string rarityBlueRPlus_ = "img_rarity_r_blue";

		private const string rarityBlueSR_ = "img_rarity_sr_blue";

		private const string rarityBlueSRPlus_ = "img_rarity_sr_blue";

		private const string rarityBlueSSR_ = "img_rarity_ssr_blue";

		private const string rarityBlueSSRPlus = "img_rarity_ssr_blue";

		private const string rarityBlueUR_ = "img_rarity_ur_blue";

		private const string rarityGreenN_ = "img_rarity_n_green";

		private const string rarityGreenNPlus_ = "img_rarity_n_green";

		private const string rarityGreenR_ = "img_rarity_r_green";

		private const string rarityGreenRPlus_ = "img_rarity_r_green";

		private const string rarityGreenSR_ = "img_rarity_sr_green";

		private const string rarityGreenSRPlus_ = "img_rarity_sr_green";

		private const string rarityGreenSSR_ = "img_rarity_ssr_green";

		private const string rarityGreenSSRPlus = "img_rarity_ssr_green";

		private const string rarityGreenUR_ = "img_rarity_ur_green";

		private const string rarityOrangeN_ = "img_rarity_n_orange";

		private const string rarityOrangeNPlus_ = "img_rarity_n_orange";

		private const string rarityOrangeR_ = "img_rarity_r_orange";

		private const string rarityOrangeRPlus_ = "img_rarity_r_orange";

		private const string rarityOrangeSR_ = "img_rarity_sr_orange";

		private const string rarityOrangeSRPlus_ = "img_rarity_sr_orange";

		private const string rarityOrangeSSR_ = "img_rarity_ssr_orange";

		private const string rarityOrangeSSRPlus = "img_rarity_ssr_orange";

		private const string rarityOrangeUR_ = "img_rarity_ur_orange";

		private const string rarityPinkN_ = "img_rarity_n_pink";

		private const string rarityPinkNPlus_ = "img_rarity_n_pink";

		private const string rarityPinkR_ = "img_rarity_r_pink";

		private const string rarityPinkRPlus_ = "img_rarity_r_pink";

		private const string rarityPinkSR_ = "img_rarity_sr_pink";

		private const string rarityPinkSRPlus_ = "img_rarity_sr_pink";

		private const string rarityPinkSSR_ = "img_rarity_ssr_pink";

		private const string rarityPinkSSRPlus = "img_rarity_ssr_pink";

		private const string rarityPinkUR_ = "img_rarity_ur_pink";

		private const string rarityYellowN_ = "img_rarity_n_yellow";

		private const string rarityYellowNPlus_ = "img_rarity_n_yellow";

		private const string rarityYellowR_ = "img_rarity_r_yellow";

		private const string rarityYellowRPlus_ = "img_rarity_r_yellow";

		private const string rarityYellowSR_ = "img_rarity_sr_yellow";

		private const string rarityYellowSRPlus_ = "img_rarity_sr_yellow";

		private const string rarityYellowSSR_ = "img_rarity_ssr_yellow";

		private const string rarityYellowSSRPlus = "img_rarity_ssr_yellow";

		private const string rarityYellowUR_ = "img_rarity_ur_yellow";

		/// <summary>
		/// First switches on rarity, then on attribute, and each Plus rarity shares its base
		/// rarity's sprite. For example, SRPlus with Green returns "img_rarity_sr_green". If the
		/// rarity or the attribute has no case, control leaves through the break and the method
		/// returns string.Empty.
		/// </summary>
		private string RaritySpriteConverter(int attribute, int rarity)
		{
			switch ((Rarity)rarity)
			{
			case Rarity.N:
				switch ((ValdezoAttribute)attribute)
				{
				case ValdezoAttribute.Pink:
					return "img_rarity_n_pink";
				case ValdezoAttribute.Orange:
					return "img_rarity_n_orange";
				case ValdezoAttribute.Yellow:
					return "img_rarity_n_yellow";
				case ValdezoAttribute.Green:
					return "img_rarity_n_green";
				case ValdezoAttribute.Blue:
					return "img_rarity_n_blue";
				}
				break;
			case Rarity.NPlus:
				switch ((ValdezoAttribute)attribute)
				{
				case ValdezoAttribute.Pink:
					return "img_rarity_n_pink";
				case ValdezoAttribute.Orange:
					return "img_rarity_n_orange";
				case ValdezoAttribute.Yellow:
					return "img_rarity_n_yellow";
				case ValdezoAttribute.Green:
					return "img_rarity_n_green";
				case ValdezoAttribute.Blue:
					return "img_rarity_n_blue";
				}
				break;
			case Rarity.R:
				switch ((ValdezoAttribute)attribute)
				{
				case ValdezoAttribute.Pink:
					return "img_rarity_r_pink";
				case ValdezoAttribute.Orange:
					return "img_rarity_r_orange";
				case ValdezoAttribute.Yellow:
					return "img_rarity_r_yellow";
				case ValdezoAttribute.Green:
					return "img_rarity_r_green";
				case ValdezoAttribute.Blue:
					return "img_rarity_r_blue";
				}
				break;
			case Rarity.RPlus:
				switch ((ValdezoAttribute)attribute)
				{
				case ValdezoAttribute.Pink:
					return "img_rarity_r_pink";
				case ValdezoAttribute.Orange:
					return "img_rarity_r_orange";
				case ValdezoAttribute.Yellow:
					return "img_rarity_r_yellow";
				case ValdezoAttribute.Green:
					return "img_rarity_r_green";
				case ValdezoAttribute.Blue:
					return "img_rarity_r_blue";
				}
				break;
			case Rarity.SR:
				switch ((ValdezoAttribute)attribute)
				{
				case ValdezoAttribute.Pink:
					return "img_rarity_sr_pink";
				case ValdezoAttribute.Orange:
					return "img_rarity_sr_orange";
				case ValdezoAttribute.Yellow:
					return "img_rarity_sr_yellow";
				case ValdezoAttribute.Green:
					return "img_rarity_sr_green";
				case ValdezoAttribute.Blue:
					return "img_rarity_sr_blue";
				}
				break;
			case Rarity.SRPlus:
				switch ((ValdezoAttribute)attribute)
				{
				case ValdezoAttribute.Pink:
					return "img_rarity_sr_pink";
				case ValdezoAttribute.Orange:
					return "img_rarity_sr_orange";
				case ValdezoAttribute.Yellow:
					return "img_rarity_sr_yellow";
				case ValdezoAttribute.Green:
					return "img_rarity_sr_green";
				case ValdezoAttribute.Blue:
					return "img_rarity_sr_blue";
				}
				break;
			case Rarity.SSR:
				switch ((ValdezoAttribute)attribute)
				{
				case ValdezoAttribute.Pink:
					return "img_rarity_ssr_pink";
				case ValdezoAttribute.Orange:
					return "img_rarity_ssr_orange";
				case ValdezoAttribute.Yellow:
					return "img_rarity_ssr_yellow";
				case ValdezoAttribute.Green:
					return "img_rarity_ssr_green";
				case ValdezoAttribute.Blue:
					return "img_rarity_ssr_blue";
				}
				break;
			case Rarity.SSRPlus:
				switch ((ValdezoAttribute)attribute)
				{
				case ValdezoAttribute.Pink:
					return "img_rarity_ssr_pink";
				case ValdezoAttribute.Orange:
					return "img_rarity_ssr_orange";
				case ValdezoAttribute.Yellow:
					return "img_rarity_ssr_yellow";
				case ValdezoAttribute.Green:
					return "img_rarity_ssr_green";
				case ValdezoAttribute.Blue:
					return "img_rarity_ssr_blue";
				}
				break;
			case Rarity.UR:
				switch ((ValdezoAttribute)attribute)
				{
				case ValdezoAttribute.Pink:
					return "img_rarity_ur_pink";
				case ValdezoAttribute.Orange:
					return "img_rarity_ur_orange";
				case ValdezoAttribute.Yellow:
					return "img_rarity_ur_yellow";
				case ValdezoAttribute.Green:
					return "img_rarity_ur_green";
				case ValdezoAttribute.Blue:
					return "img_rarity_ur_blue";
				}
				break;
			}
			return string.Empty;
		}

		/// <summary>
		/// The path GirlIcon/RaritySprite exists only under a card icon's child group. This is why
		/// only the Card case of SetPrizeCount calls this method.
		/// </summary>
		private void SetCardRarityIcon(UITextureCacher icon_, ValdezoAttribute attribute, Rarity rarity)
		{
			((UnityEngine.Component)((UnityEngine.Component)icon_).transform.Find("GirlIcon").Find("RaritySprite")).GetComponent<UISprite>().spriteName = RaritySpriteConverter((int)attribute, (int)rarity);
		}

		/// <summary>
		/// Tints the Flame sprite under GirlIcon with the faint colour for the card's attribute.
		/// Like the rarity icon, it only applies to card rewards.
		/// </summary>
		private void SetCardFrame(UITextureCacher icon_, ValdezoAttribute attribute)
		{
			((UnityEngine.Component)((UnityEngine.Component)icon_).transform.Find("GirlIcon").Find("Flame")).GetComponent<UISprite>().color = ValdezoColor.GetFaintColorByValdezoAttribute(attribute);
		}
	}
}
