/*
 * Fills one row of the event ranking reward list, either as a rank-range cell or as a reward cell,
 * from one ValdezoEventRewardRanking entry. Setup picks the branch. A rank cell shows the rank
 * range and takes the next point value from the shared ranking response in DataManager. A reward
 * cell loads the reward texture, then SetPrizeCount hides every part group through ImageInit and
 * turns on the one group that fits the reward type. Card rewards also get a rarity sprite and a
 * frame tint worked out from the card's category and rarity.
 */
using UnityEngine;

using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Common.UI;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Utility;

namespace Valdezo.Scene.EventGhostScene {
	/// <summary>
	/// Row component reused by the scroll view. Each Setup call overwrites only the objects its
	/// branch touches.
	/// </summary>
	public class RewardEventGhostRankingParts : ScrollRowBase {

		#region --定数定義--

		// レアリティアイコン青色
		private  const string rarityBlueN_		= "img_rarity_n_blue";			// N
		/// <summary>
		/// Each plus rarity holds the same sprite name as its base rarity, so N+ shows the N icon.
		/// R+, SR+ and SSR+ follow the same pattern in every colour block.
		/// </summary>
		private  const string rarityBlueNPlus_	= "img_rarity_n_blue";		// N+
		private  const string rarityBlueR_		= "img_rarity_r_blue";			// R
		private  const string rarityBlueRPlus_	= "img_rarity_r_blue";		// R+
		private  const string rarityBlueSR_			= "img_rarity_sr_blue";		// SR
		private  const string rarityBlueSRPlus_	= "img_rarity_sr_blue";	// SR+
		private  const string rarityBlueSSR_	= "img_rarity_ssr_blue";	// SSR
		private  const string rarityBlueSSRPlus = "img_rarity_ssr_blue";	// SSR+
		private  const string rarityBlueUR_		= "img_rarity_ur_blue";		// UR

		// レアリティアイコン緑色
		private  const string rarityGreenN_			= "img_rarity_n_green";			// N
		private  const string rarityGreenNPlus_		= "img_rarity_n_green";		// N+
		private  const string rarityGreenR_			= "img_rarity_r_green";			// R
		private  const string rarityGreenRPlus_		= "img_rarity_r_green";		// R+
		private  const string rarityGreenSR_			= "img_rarity_sr_green";		// SR
		private  const string rarityGreenSRPlus_	= "img_rarity_sr_green";	// SR+
		private  const string rarityGreenSSR_		= "img_rarity_ssr_green";		// SSR
		private  const string rarityGreenSSRPlus = "img_rarity_ssr_green";	// SSR+
		private  const string rarityGreenUR_		= "img_rarity_ur_green";		// UR

		// レアリティアイコン橙色
		private  const string rarityOrangeN_		= "img_rarity_n_orange";			// N
		private  const string rarityOrangeNPlus_	= "img_rarity_n_orange";		// N+
		private  const string rarityOrangeR_		= "img_rarity_r_orange";			// R
		private  const string rarityOrangeRPlus_	= "img_rarity_r_orange";		// R+

		private  const string rarityOrangeSR_			= "img_rarity_sr_orange";		// SR
		private  const string rarityOrangeSRPlus_	= "img_rarity_sr_orange";	// SR+
		private  const string rarityOrangeSSR_		= "img_rarity_ssr_orange";		// SSR
		private  const string rarityOrangeSSRPlus = "img_rarity_ssr_orange";	// SSR+
		private  const string rarityOrangeUR_		= "img_rarity_ur_orange";		// UR

		// レアリティアイコン桃色
		private  const string rarityPinkN_		= "img_rarity_n_pink";			// N
		private  const string rarityPinkNPlus_	= "img_rarity_n_pink";		// N+
		private  const string rarityPinkR_		= "img_rarity_r_pink";			// R
		private  const string rarityPinkRPlus_	= "img_rarity_r_pink";		// R+

		private  const string rarityPinkSR_			= "img_rarity_sr_pink";		// SR
		private  const string rarityPinkSRPlus_		= "img_rarity_sr_pink";	// SR+
		private  const string rarityPinkSSR_	= "img_rarity_ssr_pink";	// SSR
		private  const string rarityPinkSSRPlus = "img_rarity_ssr_pink";	// SSR+
		private  const string rarityPinkUR_	= "img_rarity_ur_pink";	// UR

		// レアリティアイコン黄色
		private  const string rarityYellowN_		= "img_rarity_n_yellow";			// N
		private  const string rarityYellowNPlus_	= "img_rarity_n_yellow";		// N+
		private  const string rarityYellowR_		= "img_rarity_r_yellow";			// R
		private  const string rarityYellowRPlus_	= "img_rarity_r_yellow";		// R+
		private  const string rarityYellowSR_			= "img_rarity_sr_yellow";		// SR
		private  const string rarityYellowSRPlus_	= "img_rarity_sr_yellow";	// SR+
		private  const string rarityYellowSSR_		= "img_rarity_ssr_yellow";		// SSR
		private  const string rarityYellowSSRPlus = "img_rarity_ssr_yellow";	// SSR+
		private  const string rarityYellowUR_		= "img_rarity_ur_yellow";		// UR
		#endregion


		#region --inspector変数--
		/// <summary>
		/// rankNum and eventPointNum are filled only on rank cells. itemImage_ and the part groups
		/// are filled only on reward cells.
		/// </summary>
		[SerializeField]
		private UILabel rankNum;
		[SerializeField]
		private UILabel eventPointNum;
		[SerializeField]
		private UITextureCacher itemImage_;
		[SerializeField]
		private LuckStone luckStoneObjs_;
		[SerializeField]
		private GirlIcon girlIconObjs_;
		[SerializeField]
		private Money moneyObjs_;
		[SerializeField]
		private Costume costumeObjs_;
		[SerializeField]
		private UILabel itemLabel;
		/// <summary>
		/// Root object of the rank display. ImageInit hides it, and the rank-cell branch of Setup
		/// shows it again.
		/// </summary>
		[SerializeField]
		private GameObject rankNum_;
		#endregion

		#region --BasePartsObj--
		/// <summary>
		/// Each part group has a parentObj_ root, so the whole group can be shown or hidden with
		/// one SetActive call.
		/// </summary>
		[System.Serializable]
		public class BasePartsObj
		{
			public GameObject parentObj_;
		}

		[System.Serializable]
		public class LuckStone : BasePartsObj
		{
			public UILabel prizeNum_;
		}

		[System.Serializable]
		public class GirlIcon : BasePartsObj
		{
			public UILabel title_;
			public UISprite raritySprite_;
			public UISprite flame_;
		}

		[System.Serializable]
		public class Money : BasePartsObj
		{
			public UILabel prizeNum_;
		}

		[System.Serializable]
		public class Costume : BasePartsObj
		{
			public UILabel title_;
		}
		#endregion

		/// <summary>
		/// データ設定
		/// </summary>
		public void Setup(ValdezoEventRewardRanking reward, bool isRewardCell) {

			// Reward cells hide the rank text (ImageInit), and rank cells hide the item texture. The
			// same row type therefore serves both columns, and the flag alone decides which half
			// is filled.
			if (isRewardCell) {
				// The reward type and id are passed as strings to pick the texture. SetPrizeCount
				// then runs ImageInit, which turns this texture object back on.
				itemImage_.LoadTexture(reward.RewardType.ToString(), reward.RewardId.ToString());
				SetPrizeCount(reward.RewardType, reward.RewardCount, reward.RewardId);
			} else {
				// This branch changes only the texture, the item label and the rank root. Any
				// reward part group that was active before stays as it is.
				itemImage_.cachedGameObject.SetActive(false);
				itemLabel.cachedGameObject.SetActive(false);
				rankNum_.SetActive(true);
				// RankHigh is the top of the range and goes in as the first format argument.
				SetRankNum(reward.RankHigh, reward.RankLower);
				SetEventPoint(reward);
			}
		}

		// 順位設定
		private void SetRankNum(int min, int max) {
			// With min 1 and max 10, the localized template gets 1 in slot {0} and 10 in slot {1}.
			rankNum.text = string.Format (Localization.Get ("EventRanking_RewardRankRange"), min, max);
		}

		// イベントポイント設定
		private void SetEventPoint(ValdezoEventRewardRanking eventPoint) {

			// Uses the first entry in the shared response whose RankLower equals this row's. If no
			// entry matches, the label keeps its earlier text.
			foreach (var obj in DataManager.ResponseEventGhostrankingGetrewardrankingall.ValdezoEventRewardRanking) {
				if (obj.RankLower == eventPoint.RankLower) {
					eventPointNum.text = obj.NextPoint.ToString();
					break;
				}
			}

		}

		// 報酬情報設定
		private void SetIcon(ValdezoEventRewardRanking reward) {

			// Groups the entries by the row's RankLower, but only those of the player's current
			// event, and numbers the matches in list order starting at 0.
			int rankHigh = reward.RankLower;
			int count = 0;

			foreach (var obj in DataManager.ResponseEventGhostrankingGetrewardrankingall.ValdezoEventRewardRanking) {
				if (obj.EventId == DataManager.PlayerData.EventInfo.EventId) {
					if (rankHigh == obj.RankLower) {
						// The running count tells SetPrizeIcon whether this is the first reward
						// for the rank band.
						SetPrizeIcon(count, obj.RewardCount, obj.RewardId, obj.RewardType);
						count++;
					}
				}
			}
		}

		private void SetPrizeIcon(int count, int rewardCount, int rewardId, int rewardType ) {

			// Only the first match (count 0) is drawn. Every further match is just logged, so the
			// row shows at most one reward.
			if (count == 0) {
				itemImage_.LoadTexture(rewardType.ToString(), rewardId.ToString());
				SetPrizeCount(rewardType, rewardCount, rewardId);
			} else {
				Debug.Log.Debug ("マスターの報酬の種類がオーバーしています");
			}
		}

		/// <summary>
		/// Sets the base state of a reward cell: the texture is on, and the rank root, the item
		/// label and all four part groups are off. Callers then turn on exactly one part.
		/// </summary>
		private void ImageInit() {
			itemImage_.cachedGameObject.SetActive( true );
			rankNum_.SetActive( false );
			itemLabel.cachedGameObject.SetActive( false );
			girlIconObjs_.parentObj_.SetActive( false );
			costumeObjs_.parentObj_.SetActive( false );
			luckStoneObjs_.parentObj_.SetActive( false );
			moneyObjs_.parentObj_.SetActive( false );
		}
			
		// 報酬の数量を設定
		private void SetPrizeCount(int rewardType, int count, int rewardId) {
			// The raw integer is turned into GiftItemType. A type with no case below leaves every
			// part hidden and shows only the texture.
			GiftItemType giftItemType = GiftItemTypeConverter.ConvertGiftItemTypeFromInt (rewardType);
			// Has to run before the switch, because the SetParts methods only turn groups on.
			// Without the reset, a reused row could show parts from its last reward.
			ImageInit();
			switch (giftItemType) {
			// 女の子カード
			case GiftItemType.Card:
				SetPartsCard(rewardId, count);
				break;
			// 衣装
			case GiftItemType.Costume:
				SetPartsCostume(rewardId, count);
				break;
			// 運命石
			case  GiftItemType.LuckStone:
				SetPartsLuckStone(count);
				break;
			// 彼女
			case  GiftItemType.Gal:
				SetPartsGal(count);
				break;
			// アバターマテリアル
			case  GiftItemType.AvatarMaterial:
				SetPartsAvatarMaterial(rewardType, rewardId, count);
				break;
			// 衣装制限解除マテリアル
			case GiftItemType.CostumeOverLimitMaterial:
				SetPartsCostumeOverLimitMaterial(rewardType, rewardId, count);
				break;
			// ガチャ回数
			case GiftItemType.GachaPt:
				SetPartsGachaPt(count);
				break;
			// アイテム
			case GiftItemType.Item:
				SetPartsItem(rewardId, count);
				break;
			// 愛結晶
			case GiftItemType.LoveCrystal:
				SetPartsLoveCrystal(rewardType, rewardId, count);
				break;

			}
		}

		// 女の子カードパーツ設定
		private void SetPartsCard(int rewardId, int count) {

			// Looks up the card, then its character through Character_id. The card's Category is
			// used as the attribute for both the rarity sprite and the frame colour.
			MasterCard masterCard = FindData.GetMasterCard (rewardId);
			MasterCharacter masterCharacter = FindData.GetMasterCharacter (masterCard.Character_id);

			girlIconObjs_.parentObj_.SetActive (true);
			// The character name fills {0} and the count string fills {1} of the card template.
			girlIconObjs_.title_.text = string.Format (Localization.Get ("EventRanking_RewardCountCard"), masterCharacter.Character_name, count.ToString ());

			SetCardRarityIcon (
				ValdezoAttributeConverter.ConvertValdezoAttributeFromInt (masterCard.Category),
				RarityConverter.ConvertRarityFromInt (masterCard.Rarity)
			);
			SetCardFrame (ValdezoAttributeConverter.ConvertValdezoAttributeFromInt (masterCard.Category));
		}

		// 衣装パーツ設定
		private void SetPartsCostume(int rewardId, int count) {
			MasterCostume masterCostume = FindData.GetMasterCostume (rewardId);

			costumeObjs_.parentObj_.SetActive (true);
			costumeObjs_.title_.text = string.Format (Localization.Get ("EventRanking_RewardCountCostume"), masterCostume.Name, count.ToString ());
		}


		// 運命石パーツ設定
		private void SetPartsLuckStone(int count) {

			luckStoneObjs_.parentObj_.SetActive (true);
			luckStoneObjs_.prizeNum_.text = count.ToString ();
		}

		// 彼女パーツ設定
		private void SetPartsGal(int count) {

			// Gal rewards use the money part group and show only the bare count.
			moneyObjs_.parentObj_.SetActive (true);
			moneyObjs_.prizeNum_.text = count.ToString ();
		}

		// アバターマテリアルパーツ設定
		private void SetPartsAvatarMaterial(int rewardType, int rewardId, int count) {
			string materialName = FindData.GetRewardName (rewardType, rewardId);

			costumeObjs_.parentObj_.SetActive (true);
			// Avatar materials, costume limit-break materials and love crystals are all drawn the
			// same way. The name comes from FindData.GetRewardName using type and id, and it
			// appears in the costume part group with the simple template.
			costumeObjs_.title_.text = string.Format (Localization.Get ("EventRanking_RewardCountSimple"), materialName, count.ToString ());
		}

		// 衣装制限解除マテリアルパーツ設定
		private void SetPartsCostumeOverLimitMaterial(int rewardType, int rewardId, int count) {
			string materialName = FindData.GetRewardName (rewardType, rewardId);

			costumeObjs_.parentObj_.SetActive (true);
			costumeObjs_.title_.text = string.Format (Localization.Get ("EventRanking_RewardCountSimple"), materialName, count.ToString ());
		}

		// ガチャ回数パーツ設定
		private void SetPartsGachaPt(int count) {

			// Gacha point rewards share the money part group with gal rewards.
			moneyObjs_.parentObj_.SetActive (true);
			moneyObjs_.prizeNum_.text = count.ToString ();
		}

		// アイテムパーツ設定
		private void SetPartsItem(int rewardId, int count) {

			MasterItem masterItem = FindData.GetMasterItem (rewardId);
			// If no item master entry is found, an empty name is used, so the label still formats
			// with just the count.
			string itemName = masterItem != null ? masterItem.Name : string.Empty;

			// ImageInit hides the item label again for the next reuse of the row.
			itemLabel.cachedGameObject.SetActive (true);

			// The count goes in as an int here, while the other templates get count.ToString().
			string label = string.Format (Localization.Get ("EventRanking_RewardItemCount"), itemName, count);
			itemLabel.text = label;

		}

		// 愛結晶パーツ設定
		private void SetPartsLoveCrystal(int rewardType, int rewardId, int count) {
			string materialName = FindData.GetRewardName (rewardType, rewardId);

			costumeObjs_.parentObj_.SetActive (true);
			costumeObjs_.title_.text = string.Format (Localization.Get ("EventRanking_RewardCountSimple"), materialName, count.ToString ());
		}

		// レア度アイコン変換
		private string RaritySpriteConverter(int attribute, int rarity)
		{
			// Both arguments arrive as ints and are cast back to enums. Values outside the listed
			// cases reach the final return.
			Rarity	rarityType	= (Rarity)rarity;

			switch( rarityType )
			{
			// N
			case Rarity.N:		
				switch ((ValdezoAttribute)attribute) {
				case ValdezoAttribute.Pink:	return rarityPinkN_;
				case ValdezoAttribute.Orange:	return rarityOrangeN_;
				case ValdezoAttribute.Yellow:	return rarityYellowN_;
				case ValdezoAttribute.Green:	return rarityGreenN_;
				case ValdezoAttribute.Blue:	return rarityBlueN_;
				}
				// An attribute that none of the inner cases match breaks out to the final return
				// instead of falling into the next rarity.
				break;

			// Shares the N sprite. For example, Pink with NPlus returns rarityPinkN_.
			case Rarity.NPlus:	
				switch ((ValdezoAttribute)attribute) {
				case ValdezoAttribute.Pink:	return rarityPinkN_;
				case ValdezoAttribute.Orange:	return rarityOrangeN_;
				case ValdezoAttribute.Yellow:	return rarityYellowN_;
				case ValdezoAttribute.Green:	return rarityGreenN_;
				case ValdezoAttribute.Blue:	return rarityBlueN_;
				}
				break;

				// R
			case Rarity.R:		
				switch ((ValdezoAttribute)attribute) {
				case ValdezoAttribute.Pink:	return rarityPinkR_;
				case ValdezoAttribute.Orange:	return rarityOrangeR_;
				case ValdezoAttribute.Yellow:	return rarityYellowR_;
				case ValdezoAttribute.Green:	return rarityGreenR_;
				case ValdezoAttribute.Blue:	return rarityBlueR_;
				}
				break;

			case Rarity.RPlus:	
				switch ((ValdezoAttribute)attribute) {
				case ValdezoAttribute.Pink:	return rarityPinkR_;
				case ValdezoAttribute.Orange:	return rarityOrangeR_;
				case ValdezoAttribute.Yellow:	return rarityYellowR_;
				case ValdezoAttribute.Green:	return rarityGreenR_;
				case ValdezoAttribute.Blue:	return rarityBlueR_;
				}
				break;

			// SR
			case Rarity.SR:	
				switch ((ValdezoAttribute)attribute) {
				case ValdezoAttribute.Pink:	return rarityPinkSR_;
				case ValdezoAttribute.Orange:	return rarityOrangeSR_;
				case ValdezoAttribute.Yellow:	return rarityYellowSR_;
				case ValdezoAttribute.Green:	return rarityGreenSR_;
				case ValdezoAttribute.Blue:	return rarityBlueSR_;
				}
				break;
			
			case Rarity.SRPlus:	
				switch ((ValdezoAttribute)attribute) {
				case ValdezoAttribute.Pink:	return rarityPinkSR_;
				case ValdezoAttribute.Orange:	return rarityOrangeSR_;
				case ValdezoAttribute.Yellow:	return rarityYellowSR_;
				case ValdezoAttribute.Green:	return rarityGreenSR_;
				case ValdezoAttribute.Blue:	return rarityBlueSR_;
				}
				break;

			// SSR
			case Rarity.SSR:		
				switch ((ValdezoAttribute)attribute) {
				case ValdezoAttribute.Pink:	return rarityPinkSSR_;
				case ValdezoAttribute.Orange:	return rarityOrangeSSR_;
				case ValdezoAttribute.Yellow:	return rarityYellowSSR_;
				case ValdezoAttribute.Green:	return rarityGreenSSR_;
				case ValdezoAttribute.Blue:	return rarityBlueSSR_;
				}
				break;

			// For example, Green with SSRPlus returns rarityGreenSSR_, the same value as plain
			// SSR.
			case Rarity.SSRPlus:	
				switch ((ValdezoAttribute)attribute) {
				case ValdezoAttribute.Pink:	return rarityPinkSSR_;
				case ValdezoAttribute.Orange:	return rarityOrangeSSR_;
				case ValdezoAttribute.Yellow:	return rarityYellowSSR_;
				case ValdezoAttribute.Green:	return rarityGreenSSR_;
				case ValdezoAttribute.Blue:	return rarityBlueSSR_;
				}
				break;

			// UR
			case Rarity.UR:	
				switch ((ValdezoAttribute)attribute) {
				case ValdezoAttribute.Pink:	return rarityPinkUR_;
				case ValdezoAttribute.Orange:	return rarityOrangeUR_;
				case ValdezoAttribute.Yellow:	return rarityYellowUR_;
				case ValdezoAttribute.Green:	return rarityGreenUR_;
				case ValdezoAttribute.Blue:	return rarityBlueUR_;
				}
				break;
			}

			// Returned for any rarity or attribute with no listed case, and assigned to the sprite
			// as is.
			return string.Empty;
		}

		// 女の子のレア度アイコン設定
		private void SetCardRarityIcon(ValdezoAttribute attribute, Rarity rarity) {
			// The enums are cast to int here and cast back inside the converter.
			girlIconObjs_.raritySprite_.spriteName = RaritySpriteConverter ((int)attribute, (int)rarity);
		}

		// 女の子のフレーム色設定
		private void SetCardFrame(ValdezoAttribute attribute) {
			// The frame is tinted with the faint colour for the card's attribute, taken from
			// ValdezoColor.
			girlIconObjs_.flame_.color = ValdezoColor.GetFaintColorByValdezoAttribute (attribute);
		}

	}
}
