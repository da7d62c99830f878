/*
 * Draws one row of the soul-event ranking reward list. Setup makes the row either a reward cell or
 * a rank cell. A reward cell shows the reward texture plus the single widget group for its type. A
 * rank cell shows the rank range and the point value looked up in the stored reward-ranking
 * response. For reward cells, SetPrizeCount first resets every group through ImageInit, then
 * switches on the converted GiftItemType to fill one group. Cards get a girl icon whose rarity
 * sprite name is built from prefix, rarity and attribute pieces, and whose frame is tinted by
 * attribute.
 */
using System;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo
{
    namespace Scene
    { 
        namespace EventScene.Soul
        {
            public class RewardEventSoulRankingParts : ScrollRowBase
            {
                /// <summary>
                /// Base for each widget group. parentObj_ is toggled to show or hide the whole
                /// group.
                /// </summary>
                [Serializable]
                public class BasePartsObj
                {
                    public GameObject parentObj_;
                }

                [Serializable]
                public class LuckStone : BasePartsObj
                {
                    public UILabel prizeNum_;
                }

                [Serializable]
                public class GirlIcon : BasePartsObj
                {
                    public UILabel title_;
                    public UISprite raritySprite_;
                    public UISprite flame_;
                }

                [Serializable]
                public class Money : BasePartsObj
                {
                    public UILabel prizeNum_;
                }

                [Serializable]
                public class Costume : BasePartsObj
                {
                    public UILabel title_;
                }
                    
            #region RARITY NAME
                /// <summary>
                /// Sprite name pieces joined by SetCardRarityIcon. For example, "img_rarity_" +
                /// "sr_" + "blue" gives "img_rarity_sr_blue".
                /// </summary>
                static readonly string RarityRootPath="img_rarity_";
                static readonly string RarityN="n_";
                static readonly string RarityR="r_";
                static readonly string RaritySR="sr_";
                static readonly string RaritySSR="ssr_";
                static readonly string RarityUR="ur_";
                static readonly string AttributeBlue="blue";
                static readonly string AttributeGreen="green";
                static readonly string AttributeOrange="orange";
                static readonly string AttributePink="pink";
                static readonly string AttributeYellow="yellow";
            #endregion

            #region Inspector
                [SerializeField]
                private UILabel rankNum;

                [SerializeField]
                private UILabel eventPointNum;

                [SerializeField]
                private UITextureCacher itemImage_;

                [SerializeField]
                LuckStone luckStoneObjs_;

                [SerializeField]
                GirlIcon girlIconObjs_;

                [SerializeField]
                Money moneyObjs_;

                [SerializeField]
                Costume costumeObjs_;

                [SerializeField]
                private UILabel itemLabel;

                /// <summary>
                /// The container of the rank range text. Shown for rank cells and hidden by
                /// ImageInit for reward cells.
                /// </summary>
                [SerializeField]
                private GameObject rankNum_;
            #endregion

                /// <summary>
                /// When isRewardCell is true, the texture is loaded with RewardType as the folder
                /// and RewardId as the name, then SetPrizeCount picks the widget group. When it is
                /// false, the image and item label are hidden and the rank range and points are
                /// shown instead.
                /// </summary>
                public void Setup(ValdezoEventRewardRanking reward, bool isRewardCell)
                {
                    if (isRewardCell)
                    {
                        itemImage_.LoadTexture(reward.RewardType.ToString(), reward.RewardId.ToString(), null, null);
                        this.SetPrizeCount(reward.RewardType, reward.RewardCount, reward.RewardId);
                    }
                    else
                    {
                        itemImage_.cachedGameObject.SetActive(false);
                        itemLabel.cachedGameObject.SetActive(false);
                        rankNum_.SetActive(true);

                        this.SetRankNum(reward.RankHigh, reward.RankLower);
                        this.SetEventPoint(reward);
                    }


                }

                private void SetRankNum(int min, int max)
                {
                    // Setup passes RankHigh as min and RankLower as max, so for ranks 11 to 50 the
                    // localized template receives 11 and then 50.
                    rankNum.text = String.Format(Localization.Get("EventRanking_RewardRankRange"), min, max);
                }

                    private void SetEventPoint(ValdezoEventRewardRanking eventPoint)
                {
                    // The first entry in the stored response whose RankLower matches supplies
                    // NextPoint. If none matches, the label keeps whatever text it already had.
                    foreach (var point in DataManager.ResponseEventSoulrankingGetrewardrankingall.ValdezoEventRewardRanking)
                    {
                        if (point.RankLower != eventPoint.RankLower)
                        {
                            continue;
                        }
                        eventPointNum.text = point.NextPoint.ToString();
                        break;
                    }

                }

                /// <summary>
                /// Walks the stored response for entries of the current event with the same
                /// RankLower. A running count is passed along, so only the first match is drawn.
                /// </summary>
                private void SetIcon(ValdezoEventRewardRanking reward)
                {
                    var rank = reward.RankLower;
                    var count = 0;
                    foreach (var list in DataManager.ResponseEventSoulrankingGetrewardrankingall.ValdezoEventRewardRanking)
                    {
                        if (list.EventId == DataManager.PlayerData.EventInfo.EventId && rank == list.RankLower)
                        {
                            //icon設定
                            this.SetPrizeIcon(count, list.RewardCount, list.RewardId, list.RewardType);
                            count++;
                        }
                    }                
                }

                private void SetPrizeIcon(int count,int rewardCount,int rewardId, int rewardType)
                {
                    // Only the first reward of a rank fits the single image. Any further rewards
                    // are logged as exceeding the master's reward kinds.
                    if (count == 0)
                    {
                        itemImage_.LoadTexture (rewardType.ToString (), rewardId.ToString (), null, null);
                        this.SetPrizeCount(rewardType, rewardCount,rewardId);
                    }
                    else
                    {
                        Log.Debug("マスターの報酬の種類がオーバーしています");

                    }
                }

                /// <summary>
                /// Shows the image and hides every group and the rank text, so the switch in
                /// SetPrizeCount can turn on exactly one.
                /// </summary>
                private void ImageInit()
                {
                    itemImage_.cachedGameObject.SetActive(true);
                    rankNum_.SetActive(false);
                    itemLabel.cachedGameObject.SetActive(false);
                    girlIconObjs_.parentObj_.SetActive(false);
                    costumeObjs_.parentObj_.SetActive(false);

                    luckStoneObjs_.parentObj_.SetActive(false);
                    moneyObjs_.parentObj_.SetActive(false);
                }

                // 報酬個数をそれぞれに設定
                private void SetPrizeCount(int rewardType, int count, int rewardId)
                {
                    // The raw int type is converted once. Every case below sets one group visible
                    // after ImageInit has hidden them all.
                    GiftItemType giftType = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(rewardType);
                    this.ImageInit();
                    // Types not listed leave every group hidden. Item uses its own label, which
                    // ImageInit hides as well.
                    switch (giftType)
                    {
                        case GiftItemType.Card:
                            SetPartsCard(rewardId,count);
                            break;
                        case GiftItemType.Costume:
                            SetPartsCostume(rewardId,count);
                            break;
                        case GiftItemType.LuckStone:
                            SetPartsLuckStone(count);
                            break;
                        case GiftItemType.Gal:
                            SetPartsGal(count);
                            break;
                        case GiftItemType.AvatarMaterial:
                            SetPartsAvatarMaterial(rewardType,rewardId,count);
                            break;
                        case GiftItemType.CostumeOverLimitMaterial:
                            SetPartsCostumeOverLimitMaterial(rewardType,rewardId,count);
                            break;
                        case GiftItemType.GachaPt:
                            SetPartsGachaPt(count);
                            break;
                        case GiftItemType.Item:
                            SetPartsItem(rewardId,count);
                            break;
                        case GiftItemType.LoveCrystal:
                            SetPartsLoveCrystal(rewardType,rewardId,count);
                            break;
                    }

                }

                private void SetPartsCard(int rewardId, int count)
                {
                    var cardData = Valdezo.Utility.FindData.GetMasterCard(rewardId);
                    // The card's Character_id supplies the name shown in the title, and the card's
                    // Category is converted to the attribute used for the sprite and the frame.
                    var characterData = Valdezo.Utility.FindData.GetMasterCharacter(cardData.Character_id);

                    girlIconObjs_.parentObj_.SetActive(true);
                    girlIconObjs_.title_.text = string.Format(Localization.Get("EventRanking_RewardCountCard"),characterData.Character_name, count.ToString());

                    SetCardRarityIcon(ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(cardData.Category), RarityConverter.ConvertRarityFromInt(cardData.Rarity));
                    SetCardFrame(ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(cardData.Category));
                }

                private void SetPartsCostume(int rewardId, int count)
                {
                    var costumeData = FindData.GetMasterCostume(rewardId);

                    costumeObjs_.parentObj_.SetActive(true);
                    // The costume name and count fill the costume-specific localized template.
                    costumeObjs_.title_.text = string.Format(Localization.Get("EventRanking_RewardCountCostume"), costumeData.Name, count.ToString());

                }

                private void SetPartsLuckStone(int count)
                {
                    luckStoneObjs_.parentObj_.SetActive(true);
                    luckStoneObjs_.prizeNum_.text = count.ToString();
                }

                private void SetPartsGal(int count)
                {
                    // Gal and GachaPt share the money group and show only the number.
                    moneyObjs_.parentObj_.SetActive(true);
                    moneyObjs_.prizeNum_.text = count.ToString();
                }

                private void SetPartsAvatarMaterial(int rewardType,int rewardId, int count)
                {
                    // Avatar material, costume over-limit material and love crystal all reuse the
                    // costume group with the "RewardCountSimple" template and the name from
                    // GetRewardName.
                    var rewardName = FindData.GetRewardName(rewardType, rewardId);

                    costumeObjs_.parentObj_.SetActive(true);
                    costumeObjs_.title_.text = string.Format(Localization.Get("EventRanking_RewardCountSimple"), rewardName, count.ToString());

                }

                private void SetPartsCostumeOverLimitMaterial(int rewardType, int rewardId, int count)
                {
                    var rewardName = FindData.GetRewardName(rewardType, rewardId);

                    costumeObjs_.parentObj_.SetActive(true);
                    costumeObjs_.title_.text = string.Format(Localization.Get("EventRanking_RewardCountSimple"), rewardName, count.ToString());

                }

                private void SetPartsGachaPt(int count)
                {
                    moneyObjs_.parentObj_.SetActive(true);
                    moneyObjs_.prizeNum_.text = count.ToString();
                }


                private void SetPartsItem(int rewardId, int count)
                {
                    MasterItem MasterItem = FindData.GetMasterItem(rewardId);
                    // A missing item master gives an empty name, but the count is still shown.
                    var itemName = (MasterItem != null ? MasterItem.Name : string.Empty);

                    itemLabel.cachedGameObject.SetActive(true);
                    // Unlike the other groups, the count is passed as an int rather than a string.
                    string prizeText = String.Format(Localization.Get("EventRanking_RewardItemCount"), itemName, count);

                    itemLabel.text = prizeText;
                }

                private void SetPartsLoveCrystal(int rewardType, int rewardId, int count)
                {
                    var rewardName = FindData.GetRewardName(rewardType, rewardId);

                    costumeObjs_.parentObj_.SetActive(true);
                    costumeObjs_.title_.text = string.Format(Localization.Get("EventRanking_RewardCountSimple"), rewardName, count.ToString());

                }


                #region カードレアリティアイコン名取得
                
                /// <summary>
                /// Plus variants share the sprite piece of their base rarity. An unknown rarity
                /// logs an error and contributes an empty piece, giving names such as
                /// "img_rarity_blue".
                /// </summary>
                private string RaritySpriteNameConverterRarity(Rarity rarity) 
                {
                    switch (rarity)
                    {
                        case Rarity.N:
                        case Rarity.NPlus:
                            return RarityN;

                        case Rarity.R:
                        case Rarity.RPlus:
                            return RarityR;

                        case Rarity.SR:
                        case Rarity.SRPlus:
                            return RaritySR;

                        case Rarity.SSR:
                        case Rarity.SSRPlus:
                            return RaritySSR;

                        case Rarity.UR:
                            return RarityUR;
                        default:
                            Valdezo.Debug.Log.Error("rarity is out range.");
                            return string.Empty;
                    }
                }

                /// <summary>
                /// Maps each of the five attributes to its colour piece. An unknown attribute logs
                /// an error and yields an empty piece.
                /// </summary>
                private string RaritySpriteNameConverterAttribute(ValdezoAttribute attribute) 
                {
                    switch (attribute)
                    {
                        case ValdezoAttribute.Blue:
                            return AttributeBlue;

                        case ValdezoAttribute.Green:
                            return AttributeGreen;

                        case ValdezoAttribute.Orange:
                            return AttributeOrange;

                        case ValdezoAttribute.Pink:
                            return AttributePink;

                        case ValdezoAttribute.Yellow:
                            return AttributeYellow;
                        default:
                            Valdezo.Debug.Log.Error("attribute is out range.");
                            return string.Empty;
                    }
                }
                #endregion

                /// <summary>
                /// カードレアリティアイコン名設定
                /// </summary>
                /// <param name="attribute">ギャルの属性</param>
                /// <param name="rarity">ギャルのレアリティ</param>
                private void SetCardRarityIcon(ValdezoAttribute attribute, Rarity rarity)
                {
                    // Pieces are appended in the order prefix, rarity, attribute. For example,
                    // SSRPlus and Pink give "img_rarity_ssr_pink".
                    string spriteName=RarityRootPath;				// スプライト名
                    spriteName+=RaritySpriteNameConverterRarity(rarity);
                    spriteName+=RaritySpriteNameConverterAttribute(attribute);

                    girlIconObjs_.raritySprite_.spriteName=spriteName;	// スプライトを変更
                }

                /// <summary>
                /// カードフレームの色の切り替え
                /// </summary>
                /// <param name="attribute">属性</param>
                private void SetCardFrame(ValdezoAttribute attribute)
                {
                    // The frame colour is the faint variant for the attribute, not a sprite
                    // change.
                    girlIconObjs_.flame_.color = ValdezoColor.GetFaintColorByValdezoAttribute(attribute);
                }

            }
        }
    }
}
