/*
 * Fills one row of the event point-reward list. SetUp takes a ValdezoEventRewardAll and writes the
 * goal points, the reward texture and caption, and a received or not-received mark. SetReward
 * starts the texture load and hides the card-only rarity icon and frame. It then picks, per reward
 * type, which of the name, count and unit labels are visible and what they say; cards also look up
 * their master record for rarity and attribute. The received mark compares the goal with the
 * player's total event points in DataManager. The constants are sprite names that
 * RaritySpriteConverter picks by attribute colour and rarity.
 */
using System;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.EventScene
{
    /// <summary>
    /// イベントのスクロールビューの行.
    /// </summary>
    public class ScrollRowEventReward : Common.UI.ScrollView.ScrollRowBase
    {
        /// <summary>
        /// 受領済みのスプライト名.
        /// </summary>
        private static readonly string ReceivedSpriteName = "icon_get";

        /// <summary>
        /// 未受領のスプライト名.
        /// </summary>
        private static readonly string HasntReceiveSpriteName = "icon_not_get";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityBlueN_ = "img_rarity_n_blue";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityBlueNPlus_ = "img_rarity_n_blue";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityBlueR_ = "img_rarity_r_blue";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityBlueRPlus_ = "img_rarity_r_blue";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityBlueSR_ = "img_rarity_sr_blue";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityBlueSRPlus_ = "img_rarity_sr_blue";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityBlueSSR_ = "img_rarity_ssr_blue";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityBlueSSRPlus = "img_rarity_ssr_blue";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityBlueUR_ = "img_rarity_ur_blue";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityGreenN_ = "img_rarity_n_green";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityGreenNPlus_ = "img_rarity_n_green";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityGreenR_ = "img_rarity_r_green";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityGreenRPlus_ = "img_rarity_r_green";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityGreenSR_ = "img_rarity_sr_green";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityGreenSRPlus_ = "img_rarity_sr_green";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityGreenSSR_ = "img_rarity_ssr_green";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityGreenSSRPlus = "img_rarity_ssr_green";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityGreenUR_ = "img_rarity_ur_green";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityOrangeN_ = "img_rarity_n_orange";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityOrangeNPlus_ = "img_rarity_n_orange";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityOrangeR_ = "img_rarity_r_orange";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityOrangeRPlus_ = "img_rarity_r_orange";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityOrangeSR_ = "img_rarity_sr_orange";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityOrangeSRPlus_ = "img_rarity_sr_orange";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityOrangeSSR_ = "img_rarity_ssr_orange";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityOrangeSSRPlus = "img_rarity_ssr_orange";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityOrangeUR_ = "img_rarity_ur_orange";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityPinkN_ = "img_rarity_n_pink";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityPinkNPlus_ = "img_rarity_n_pink";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityPinkR_ = "img_rarity_r_pink";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityPinkRPlus_ = "img_rarity_r_pink";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityPinkSR_ = "img_rarity_sr_pink";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityPinkSRPlus_ = "img_rarity_sr_pink";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityPinkSSR_ = "img_rarity_ssr_pink";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityPinkSSRPlus = "img_rarity_ssr_pink";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityPinkUR_ = "img_rarity_ur_pink";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityYellowN_ = "img_rarity_n_yellow";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityYellowNPlus_ = "img_rarity_n_yellow";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityYellowR_ = "img_rarity_r_yellow";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityYellowRPlus_ = "img_rarity_r_yellow";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityYellowSR_ = "img_rarity_sr_yellow";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityYellowSRPlus_ = "img_rarity_sr_yellow";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityYellowSSR_ = "img_rarity_ssr_yellow";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityYellowSSRPlus = "img_rarity_ssr_yellow";

        /// <summary>
        /// レアリティ画像の表示名.
        /// </summary>
        private const string rarityYellowUR_ = "img_rarity_ur_yellow";

        /// <summary>
        /// ゴールポイント.
        /// </summary>
        [SerializeField] private UILabel goalPointLabel_;

        /// <summary>
        /// リワード画像.
        /// </summary>
        [SerializeField] private UITextureCacher rewardTexture_;

        /// <summary>
        /// リワードポイント.
        /// </summary>
        [SerializeField] private UILabel rewardPointLabel_;

        /// <summary>
        /// リワード単位表示.
        /// </summary>
        [SerializeField] private UILabel rewardUnitLabel_;

        /// <summary>
        /// リワード名前表示.
        /// </summary>
        [SerializeField] private UILabel rewardNameLabel_;

        /// <summary>
        /// 受領済みかどうか.
        /// </summary>
        [SerializeField] private UISprite hasReceiveSprite_;

        /// <summary>
        /// カードフレーム.
        /// </summary>
        [SerializeField] private UISprite cardFrameSprite_;

        /// <summary>
        /// カードのレアリティ.
        /// </summary>
        [SerializeField] private UISprite cardRaritySprite_;

        /// <summary>
        /// セットアップ.
        /// </summary>
        /// <param name="eventReward">イベントリワード.</param>
        public void SetUp(ValdezoEventRewardAll eventReward)
        {
            // The goal label shows the reward's required event points.
            SetGoalPoint(eventReward.EventPoint);
            // Type, id and count decide both the texture to load and which labels are shown.
            SetReward(eventReward.RewardType, eventReward.RewardId, eventReward.RewardCount);
            // EventPoint is the threshold, and the player's total is read from the shared player
            // data when SetUp runs. This row does not update the mark again afterwards.
            SetHasReceived(eventReward.EventPoint, DataManager.PlayerData.EventInfo.TotalEventPoint);
        }

        /// <summary>
        /// ゴールポイントの設定.
        /// </summary>
        /// <param name="goal">獲得ゴールポイント.</param>
        private void SetGoalPoint(int goal)
        {
            // Plain concatenation: a goal of 1500 shows "1500pt".
            goalPointLabel_.text = goal + "pt";
        }

        /// <summary>
        /// リワードの表示へのセット.
        /// </summary>
        /// <param name="rewardType">リワードタイプ.</param>
        /// <param name="rewardId">リワードID.</param>
        /// <param name="rewardCount">リワードの数.</param>
        private void SetReward(int rewardType, int rewardId, int rewardCount)
        {
            // The original id is kept because the story branch below needs it for the episode
            // label after the id is overwritten for the texture load.
            int rewardIdBackUp = rewardId;

            // 報酬がストーリーの場合はアセットがないので0にする
            if (rewardType == (int)GiftItemType.Story)
            {
                // Every story reward then loads texture id 0. For example, reward id 3 loads
                // texture "0", but the label later shows episode 3.
                rewardId = 0;
            }

            // Type and id are passed as strings to the texture cacher. The callback LoadComplete
            // has an empty body, so the row neither waits for nor reacts to the load.
            rewardTexture_.LoadTexture(rewardType.ToString(), rewardId.ToString(), LoadComplete);
            // The int type is converted to the enum once here, and all later branches test this
            // enum value; the story check above compared the raw int.
            GiftItemType giftItemType = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(rewardType);

            // カードだけの部品を初期化
            CardOnlyPartsInit();

            // 名前のみ
            if (giftItemType == GiftItemType.Card)
            {
                // Cards show only the name label, with the point and unit labels hidden.
                rewardNameLabel_.gameObject.SetActive(true);
                rewardPointLabel_.gameObject.SetActive(false);
                rewardUnitLabel_.gameObject.SetActive(false);
                // The name text comes from FindData using type, id and count.
                rewardNameLabel_.text = FindData.GetRewardName(rewardType, rewardId, rewardCount);

                // レアリティアイコン
                MasterCard masterCard = FindData.GetMasterCard(rewardId);

                // If no master card matches the id, the method returns with the name shown. The
                // rarity icon and frame stay hidden from CardOnlyPartsInit.
                if (masterCard == null)
                {
                    return;
                }

                // The master card's Category is used as the attribute colour and Rarity as the
                // rarity. Both are converted to enums here and cast back to ints inside
                // RaritySpriteConverter.
                SetCardRarityIcon(
                    ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(masterCard.Category),
                    RarityConverter.ConvertRarityFromInt(masterCard.Rarity));

                // フレーム
                SetCardFrame(ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(masterCard.Category));
            }
            else if (giftItemType == GiftItemType.Costume)
            {
                // Costumes are shown like cards, name only, but without a rarity icon or frame.
                rewardNameLabel_.gameObject.SetActive(true);
                rewardPointLabel_.gameObject.SetActive(false);
                rewardUnitLabel_.gameObject.SetActive(false);
                rewardNameLabel_.text = FindData.GetRewardName(rewardType, rewardId, rewardCount);
            }
            else if (giftItemType == GiftItemType.Story)
            {
                // Restores the id saved before it was zeroed, so the label shows the real episode
                // number; id 3 gives "第3話".
                rewardId = rewardIdBackUp;
                rewardPointLabel_.gameObject.SetActive(false);
                rewardUnitLabel_.gameObject.SetActive(false);
                rewardNameLabel_.gameObject.SetActive(true);
                rewardNameLabel_.text = "第" + rewardId + "話";
            }
            else if (giftItemType == GiftItemType.Item)
            {
                rewardPointLabel_.gameObject.SetActive(false);
                rewardUnitLabel_.gameObject.SetActive(false);
                rewardNameLabel_.gameObject.SetActive(true);
                // Items use the localized "Event_RewardItemCount" format, with the reward name as
                // the first argument and the count as the second. The name lookup here is called
                // without the count.
                rewardNameLabel_.text = string.Format(
                    Localization.Get("Event_RewardItemCount"),
                    FindData.GetRewardName(rewardType, rewardId),
                    rewardCount.ToString());
            }
            else if (giftItemType == GiftItemType.LoveCrystal)
            {
                rewardNameLabel_.gameObject.SetActive(true);
                rewardPointLabel_.gameObject.SetActive(false);
                rewardUnitLabel_.gameObject.SetActive(false);
                // Love crystals use a different localized format key with the same name and count
                // arguments.
                rewardNameLabel_.text = string.Format(
                    Localization.Get("EventRanking_RewardCountSimple"),
                    FindData.GetRewardName(rewardType, rewardId),
                    rewardCount.ToString());
            }
            else
            {
                // Every remaining type is shown as a number plus a unit caption instead of a name.
                switch (giftItemType)
                {
                    case GiftItemType.Gal:
                    case GiftItemType.AvatarMaterial:
                    case GiftItemType.CostumeOverLimitMaterial:
                    case GiftItemType.LuckStone:
                    case GiftItemType.GachaPt:
                    case GiftItemType.LoveCrystal:

                        // For the listed types, the count becomes the visible number label.
                        rewardPointLabel_.gameObject.SetActive(true);
                        rewardPointLabel_.text = rewardCount.ToString();
                        break;
                    default:
                        // Any other type only writes a debug log. The code after the switch still
                        // shows and positions the unit label.
                        Log.DebugFJ("無効なType");
                        break;
                }

                // The unit caption text is derived from the reward type by GiftItemTypeConverter.
                rewardUnitLabel_.gameObject.SetActive(true);
                rewardUnitLabel_.text = GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType(giftItemType);

                // Places the unit label just right of the number. Its x is the number label's x
                // plus that label's width plus 20, so x 100 and width 60 put the unit at 180; y
                // and z are kept.
                rewardUnitLabel_.cachedTransform.localPosition = new Vector3(
                    rewardPointLabel_.cachedTransform.localPosition.x + rewardPointLabel_.localSize.x + 20f,
                    rewardUnitLabel_.cachedTransform.localPosition.y,
                    rewardUnitLabel_.cachedTransform.localPosition.z);

                // The name label is hidden because the number and unit take its place.
                rewardNameLabel_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 獲得済みかどうかの情報をセットする.
        /// </summary>
        /// <param name="goal">ゴール.</param>
        /// <param name="current">現在の合計.</param>
        private void SetHasReceived(int goal, int current)
        {
            // Reaching the goal counts as received. Goal 1000 with a total of 1000 shows the
            // received sprite, while a total of 999 shows the not-received one.
            if (current >= goal)
            {
                hasReceiveSprite_.spriteName = ReceivedSpriteName;
            }
            else
            {
                hasReceiveSprite_.spriteName = HasntReceiveSpriteName;
            }

            // Resizes the sprite widget to match whichever of the two sprites was just assigned.
            hasReceiveSprite_.MakePixelPerfect();
        }

        /// <summary>
        /// ロード完了するとよばれるメソッド.
        /// </summary>
        /// <param name="id">IDが入る.</param>
        private void LoadComplete(string id)
        {
        }

        /// <summary>
        /// レアリティをスプライト名に変換する.
        /// </summary>
        /// <returns>レアリティのスプライト名.</returns>
        /// <param name="attribute">Attribute.</param>
        /// <param name="rarity">Rarity.</param>
        private string RaritySpriteConverter(int attribute, int rarity)
        {
            // 色付き
            Rarity rarityEnum = (Rarity)rarity;

            // The outer switch is on rarity and the inner switch on attribute colour; each case
            // returns one of the sprite name constants.
            switch (rarityEnum)
            {
                case Rarity.N:
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:
                            return rarityPinkN_;
                        case ValdezoAttribute.Orange:
                            return rarityOrangeN_;
                        case ValdezoAttribute.Yellow:
                            return rarityYellowN_;
                        case ValdezoAttribute.Green:
                            return rarityGreenN_;
                        case ValdezoAttribute.Blue:
                            return rarityBlueN_;
                    }


                    // An attribute outside the five colours breaks out here and reaches the
                    // empty-string return at the end.
                    break;
                // NPlus returns the same sprite names as N. Likewise, RPlus, SRPlus and SSRPlus
                // below return the R, SR and SSR names.
                case Rarity.NPlus:
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:
                            return rarityPinkN_;
                        case ValdezoAttribute.Orange:
                            return rarityOrangeN_;
                        case ValdezoAttribute.Yellow:
                            return rarityYellowN_;
                        case ValdezoAttribute.Green:
                            return rarityGreenN_;
                        case ValdezoAttribute.Blue:
                            return rarityBlueN_;
                    }

                    break;
                case Rarity.R:
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:
                            return rarityPinkR_;
                        case ValdezoAttribute.Orange:
                            return rarityOrangeR_;
                        case ValdezoAttribute.Yellow:
                            return rarityYellowR_;
                        case ValdezoAttribute.Green:
                            return rarityGreenR_;
                        case ValdezoAttribute.Blue:
                            return rarityBlueR_;
                    }

                    break;
                case Rarity.RPlus:
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:
                            return rarityPinkR_;
                        case ValdezoAttribute.Orange:
                            return rarityOrangeR_;
                        case ValdezoAttribute.Yellow:
                            return rarityYellowR_;
                        case ValdezoAttribute.Green:
                            return rarityGreenR_;
                        case ValdezoAttribute.Blue:
                            return rarityBlueR_;
                    }

                    break;
                case Rarity.SR:
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:
                            return rarityPinkSR_;
                        case ValdezoAttribute.Orange:
                            return rarityOrangeSR_;
                        case ValdezoAttribute.Yellow:
                            return rarityYellowSR_;
                        case ValdezoAttribute.Green:
                            return rarityGreenSR_;
                        case ValdezoAttribute.Blue:
                            return rarityBlueSR_;
                    }

                    break;
                case Rarity.SRPlus:
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:
                            return rarityPinkSR_;
                        case ValdezoAttribute.Orange:
                            return rarityOrangeSR_;
                        case ValdezoAttribute.Yellow:
                            return rarityYellowSR_;
                        case ValdezoAttribute.Green:
                            return rarityGreenSR_;
                        case ValdezoAttribute.Blue:
                            return rarityBlueSR_;
                    }

                    break;
                case Rarity.SSR:
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:
                            return rarityPinkSSR_;
                        case ValdezoAttribute.Orange:
                            return rarityOrangeSSR_;
                        case ValdezoAttribute.Yellow:
                            return rarityYellowSSR_;
                        case ValdezoAttribute.Green:
                            return rarityGreenSSR_;
                        case ValdezoAttribute.Blue:
                            return rarityBlueSSR_;
                    }

                    break;
                case Rarity.SSRPlus:
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:
                            return rarityPinkSSR_;
                        case ValdezoAttribute.Orange:
                            return rarityOrangeSSR_;
                        case ValdezoAttribute.Yellow:
                            return rarityYellowSSR_;
                        case ValdezoAttribute.Green:
                            return rarityGreenSSR_;
                        case ValdezoAttribute.Blue:
                            return rarityBlueSSR_;
                    }

                    break;
                case Rarity.UR:
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:
                            return rarityPinkUR_;
                        case ValdezoAttribute.Orange:
                            return rarityOrangeUR_;
                        case ValdezoAttribute.Yellow:
                            return rarityYellowUR_;
                        case ValdezoAttribute.Green:
                            return rarityGreenUR_;
                        case ValdezoAttribute.Blue:
                            return rarityBlueUR_;
                    }

                    break;
            }

            // Reached for a rarity or attribute with no matching case; the caller then assigns an
            // empty sprite name.
            return string.Empty;
        }

        /// <summary>
        /// カードしか持たない部品初期化.
        /// </summary>
        private void CardOnlyPartsInit()
        {
            // Both card-only widgets start hidden for every reward. Only the card branch, and only
            // when a master card is found, turns them back on.
            cardRaritySprite_.gameObject.SetActive(false);
            cardFrameSprite_.gameObject.SetActive(false);
        }

        /// <summary>
        /// カードレアリティの設定.
        /// </summary>
        /// <param name="attribute">アトリビュート.</param>
        /// <param name="rarity">Rarity.</param>
        private void SetCardRarityIcon(ValdezoAttribute attribute, Rarity rarity)
        {
            cardRaritySprite_.gameObject.SetActive(true);
            // The enum values are cast back to int because the converter takes ints.
            cardRaritySprite_.spriteName = RaritySpriteConverter((int)attribute, (int)rarity);
        }

        /// <summary>
        /// カードフレームの設定.
        /// </summary>
        /// <param name="attribute">アトリビュート.</param>
        private void SetCardFrame(ValdezoAttribute attribute)
        {
            cardFrameSprite_.gameObject.SetActive(true);
            // The frame is tinted with the attribute's faint colour from ValdezoColor; its sprite
            // is not changed.
            cardFrameSprite_.color = ValdezoColor.GetFaintColorByValdezoAttribute(attribute);
        }
    }
}
