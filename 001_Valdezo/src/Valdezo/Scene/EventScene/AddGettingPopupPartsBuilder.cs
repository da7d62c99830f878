/*
 * Fills one reward entry of an event popup from its AddGettingPartsStatus_. SetData first copies
 * the target, count, type and id into the parts' own fields, then writes the point, count and name
 * labels, and last asks textureCacher_ for the item texture. Names come from master data lookups
 * chosen by the gift item type. Event story rewards take a separate path that looks up the episode
 * title for the player's current alter event.
 */
using Valdezo.Common;
using Valdezo.Utility;
using Valdezo.Data;
using Valdezo.Const;

using UnityEngine;
using UnityEngine.UI;

namespace Valdezo.Scene.EventScene {
	public static class AddGettingPopupPartsBuilder {
		/// <summary>
		/// SetType and SetId must run before SetItemCountLabel, which reads the copied type_ and
		/// itemId_ rather than the status.
		/// </summary>
		public static void SetData ( this AddGettingPopupParts parts ) {
			parts.SetTarget();
			parts.SetCount();
			parts.SetType();
			parts.SetId(); 
			parts.SetItemCountLabel();
			parts.SetTargetPointLabel();

			parts.SetItemTexture();
		}

		public static void SetTarget ( this AddGettingPopupParts parts ) {
			parts.target_ = parts.AddGettingPartsStatus_.Target_;
		}

		public static void SetId ( this AddGettingPopupParts parts ) {
			parts.itemId_ = parts.AddGettingPartsStatus_.ItemId_;
		}

		public static void SetCount ( this AddGettingPopupParts parts ) {
			parts.count_ = parts.AddGettingPartsStatus_.Count_;
		}

		public static void SetType ( this AddGettingPopupParts parts ) {
			parts.type_ = parts.AddGettingPartsStatus_.Type_;
		}

		public static void SetTargetPointLabel ( this AddGettingPopupParts parts ) {
			// For example, a Target_ of 1500 yields "1500pt".
			parts.targetPointLabel_.text = parts.AddGettingPartsStatus_.Target_.ToString() + "pt";
		}

		public static void SetItemCountLabel ( this AddGettingPopupParts parts ) {
			parts.itemTextLabel_.text = string.Empty;

			GiftItemType giftItemType = GiftItemTypeConverter.ConvertGiftItemTypeFromInt( parts.type_ );

			// アイテム数
			parts.itemCountLabel_.text = parts.AddGettingPartsStatus_.Count_.ToString();
            // Non-story rewards take their name and caption from the gift item type; story rewards
            // show the episode title and number instead, with no count.
            if (parts.type_ != (int)RewardType.AlterEventStory)
            {
                // アイテムの名前と数量
                parts.itemName_.text = GiftItemTypeConverter.ConvertNameFromGiftItemType(giftItemType);
                parts.itemTextLabel_.text = GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType(giftItemType);
                parts.itemCountLabel_.text = parts.AddGettingPartsStatus_.Count_.ToString();
            }
            else
            {
                //イベントストーリー用
                ((RectTransform)parts.itemName_.transform).localPosition = new Vector3(400.0f, 0.0f, 0.0f);
                foreach(MasterEventStory eventStory in DataManager.MasterData.MasterEventStory)
                {
                    // The loop checks every story without breaking, so if several match, the last
                    // one's name wins. With no match, itemName_ keeps its previous text, and
                    // int.Parse throws if Event_story_number is not numeric.
                    if (eventStory.Event_id == DataManager.PlayerData.EventInfo.AlterEventId &&
                        int.Parse(eventStory.Event_story_number) == parts.AddGettingPartsStatus_.ItemId_)
                    {
                        parts.itemName_.text = eventStory.Event_story_name; ;
                    }
                }
                parts.itemCountLabel_.text = string.Empty;
                // An ItemId_ of 3 gives the label "第3話".
                parts.itemTextLabel_.text = "第" + parts.AddGettingPartsStatus_.ItemId_.ToString() + "話";
                ((RectTransform)parts.itemTextLabel_.transform).localPosition = new Vector3(105.0f, 0.0f, 0.0f);
            }
            
			// カードのみ、以下も出す
			parts.CardOnlyPartsInit();

			if ( giftItemType == GiftItemType.Card ) {
				MasterCard masterCard = FindData.GetMasterCard( parts.itemId_);
				// With no matching card, the method returns before the character name, frame and
				// rarity icon are set.
				if ( masterCard == null )
					return;

				// テキストを変更（キャラクタ名）
				MasterCharacter masterCharacter = FindData.GetMasterCharacter( masterCard.Character_id );
				// Replaces the type-based name set above with the card's character name.
				parts.itemName_.text	= masterCharacter.Character_name;

				// カードの属性枠を設定
				parts.SetCardFrame( ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(masterCard.Category) );
				parts.SetCardRarityIcon( ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(masterCard.Category), RarityConverter.ConvertRarityFromInt(masterCard.Rarity) );

			} else if ( giftItemType == GiftItemType.Costume ) {
				MasterCostume masterCostume = FindData.GetMasterCostume(parts.itemId_);

				parts.itemName_.text = masterCostume.Name;

			} else if (giftItemType == GiftItemType.Item) {
				MasterItem masterItem = FindData.GetMasterItem( parts.itemId_ );
				parts.itemName_.text = masterItem.Name;

			} else if(giftItemType == GiftItemType.LoveCrystal){
				parts.itemName_.text = FindData.GetRewardName(parts.type_, parts.itemId_);
			}

		}

		/// <summary>
		/// アイテムのテクスチャを読み込みます.
		/// </summary>
		/// <param name="parts">Parts.</param>
		public static void SetItemTexture( this AddGettingPopupParts parts ) {
			int selectItemNo = 0;
			// Story rewards load with id 0, so every episode of that type shares one texture;
			// other rewards use ItemId_, so 12 becomes "12".
			if (parts.type_ != (int)RewardType.AlterEventStory)
			{
				selectItemNo = parts.AddGettingPartsStatus_.ItemId_;
			}
			parts.textureCacher_.LoadTexture( parts.AddGettingPartsStatus_.Type_.ToString( ), selectItemNo.ToString( ) );
		}
	}
}
