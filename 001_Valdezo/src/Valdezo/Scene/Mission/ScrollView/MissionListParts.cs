/*
 * Fills one row of the mission list from a PlayerMissionInfo, choosing between a standard and a
 * special layout by the mission's reward type. SetUpData derives the gift type and cell type
 * through MissionUtility and stores both the data and the cell type; SwitchSetUpCell then hides
 * both layouts before filling and showing only the matching one. Each layout is a group of NGUI
 * widgets bound in the inspector through the serializable structs, and the per-widget SetUp
 * methods write text, sprites, colours and textures into them. The stored cell type later decides
 * the row size given by Size_ and the widget RectWidget_ offers for touch hit tests.
 */
using UnityEngine;

using Valdezo.Utility;
using Valdezo.Game;
using Valdezo.Common;
using Valdezo.Debug;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.Mission.Top;

namespace Valdezo.Scene.Mission.ScrollView
{
	/// <summary>
	/// ミッション画面、スクロールビューに置くエントリーパーツの管理クラス.
	/// </summary>
	public class MissionListParts : ScrollRowBase
	{
		//-------------------------------------------------------------------
		// 構造体.

		/// <summary>
		/// ミッションのステータスアイコン.
		/// </summary>
		[System.Serializable]
		public struct MissionStateIconObject
		{
			/// <summary>
			/// Parent_ is moved vertically only when SetUpStateIcon gets a cell type; the three
			/// sprites match the Display, Clear and RewardReceived statuses in that order, and
			/// SetUpStateIcon activates at most one of them.
			/// </summary>
			public Transform Parent_;
			public UISprite NotClearedIcon_;
			public UISprite GetIcon_;
			public UISprite ClearedIcon_;
		}

		/// <summary>
		/// 標準タイプ.
		/// </summary>
		[System.Serializable]
		public struct NormalCellObject
		{
			/// <summary>
			/// CellParent_ is the layout's root: SwitchSetUpCell toggles its GameObject and
			/// RectWidget_ returns it as the touch area when cellType_ is NormalCell.
			/// </summary>
			public UIWidget CellParent_;
			public UISprite NewMark_;
			public UISprite MissionTypeBoard_;
			public UILabel MissionTypeLabel_;
			public UILabel MainLabel_;
			public MissionStateIconObject StateIcon_;
			public UITextureCacher ItemIcon_;
			public UILabel ItemLabel_;
			public UILabel ItemNum_;
		}

		/// <summary>
		/// 特殊タイプ.
		/// </summary>
		[System.Serializable]
		public struct UniqueCellObject
		{
			/// <summary>
			/// Unlike the standard layout, this one has separate card and costume icon cachers, of
			/// which SetUpUniqueItemIcon shows at most one, plus attribute, rarity and item name
			/// widgets filled from FindItemInfomation.
			/// </summary>
			public UIWidget CellParent_;
			public UISprite NewMark_;
			public UISprite MissionTypeBoard_;
			public UILabel MissionTypeLabel_;
			public UILabel MainLabel_;
			public MissionStateIconObject StateIcon_;
			public UISprite AttributeIcon_;
			public UILabel RarityLabel_;
			public UILabel ItemLabel_;
			public UILabel ItemNum_;
			public UITextureCacher ItemIconCard_;
			public UITextureCacher ItemIconCostume_;
		}

		//-------------------------------------------------------------------.

		//-------------------------------------------------------------------
		// インスペクタ変数.

		[SerializeField]
		[Header("標準セル")]
		private NormalCellObject normalCell_;

		[Header("特殊セル")]
		[SerializeField]
		private UniqueCellObject uniqueCell_;

		/// <summary>
		/// Written only by SetUpData and read-only in the inspector, so Size_ and RectWidget_
		/// reflect whichever mission was set up last.
		/// </summary>
		[Valdezo.Common.ReadOnly]
		[SerializeField]
		private MissionCellType cellType_;

		//-------------------------------------------------------------------.

		/// <summary>
		/// ミッションデータ.
		/// </summary>
		public PlayerMissionInfo PlayerMissionInfo_ { get; private set; }

		//-------------------------------------------------------------------
		// プロパティ.

		public override Vector2 Size_
		{
			get
			{
				// Row size comes from MissionUtility for the current cell type, so it changes as
				// soon as SetUpData switches the layout.
				return MissionUtility.GetCellSize(cellType_);
			}
		}
		public UIWidget RectWidget_
		{
			get
			{
				// A cell type other than the two known ones, or an unset inspector field, yields
				// null after logging an error; ScrollViewMissionList.IsHitRectWidget then treats
				// that row as not hit.
				UIWidget widget = null;
				switch (cellType_)
				{
					case MissionCellType.NormalCell:
						widget = normalCell_.CellParent_;
						break;
					case MissionCellType.UniqueCell:
						widget = uniqueCell_.CellParent_;
						break;
				}

				if(widget == null)
				{
					Log.Error("[MissionListParts] RectWidget_ is null.");
				}

				return widget;
			}
		}

		//-------------------------------------------------------------------.

		//-------------------------------------------------------------------
		// 関数.

		/// <summary>
		/// 外部クラスから表示データをセットアップする.
		/// </summary>
		/// <param name="data"></param>
		public void SetUpData(PlayerMissionInfo data)
		{
			// Kept public so code holding the row, such as the tap callback, can read which
			// mission it shows.
			PlayerMissionInfo_ = data;

			// The layout follows the reward: the gift type is read from the mission data and
			// mapped to a cell type, which is saved before SwitchSetUpCell so Size_ already
			// matches the new layout.
			GiftItemType giftType = MissionUtility.GetGiftTypeFromMissionInfo(data);
			MissionCellType cellType = MissionUtility.ConvertCellTypeFromGiftType(giftType);
			cellType_ = cellType;

			SwitchSetUpCell(cellType, giftType, data);
		}

		/// <summary>
		/// データの内容やセルの違いに食わせて、セットアップする関数を変更する.
		/// </summary>
		/// <param name="cellType"></param>
		/// <param name="giftType"></param>
		/// <param name="missionInfo"></param>
		private void SwitchSetUpCell(MissionCellType cellType, GiftItemType giftType, PlayerMissionInfo missionInfo)
		{
			//セルの表示オブジェクトを一度全部消しておく.
			normalCell_.CellParent_.cachedGameObject.SetActive(false);
			// Both roots are hidden first so a layout shown by an earlier SetUpData does not stay
			// visible; a cell type matching neither case leaves the row blank.
			uniqueCell_.CellParent_.cachedGameObject.SetActive(false);

			switch (cellType)
			{
				case MissionCellType.NormalCell:
					// The optional position arguments are not passed here, so the NEW mark, name
					// label and state icons keep their inspector positions.
					SetUpNewMark(missionInfo, normalCell_.NewMark_);
					SetUpMissionTypeLabelParts(missionInfo, normalCell_.MissionTypeBoard_, normalCell_.MissionTypeLabel_);
					SetUpMissionNemeLabel(cellType, missionInfo, normalCell_.MainLabel_);
					SetUpStateIcon(cellType, missionInfo, normalCell_.StateIcon_);
					SetUpNormalItemIcon(missionInfo);
					SetUpNormalItemLabel(missionInfo, giftType);
					SetUpNormalItemNum(missionInfo, giftType);
					normalCell_.CellParent_.cachedGameObject.SetActive(true);
					break;
				case MissionCellType.UniqueCell:
					string attributeSpriteName, rarityText, itemName;
					// Item details are looked up once before the setters run; any part that is not
					// found arrives as an empty string.
					FindItemInfomation(giftType, missionInfo, out attributeSpriteName, out rarityText, out itemName);
					SetUpNewMark(missionInfo, uniqueCell_.NewMark_);
					SetUpMissionTypeLabelParts(missionInfo, uniqueCell_.MissionTypeBoard_, uniqueCell_.MissionTypeLabel_);
					SetUpMissionNemeLabel(cellType, missionInfo, uniqueCell_.MainLabel_);
					SetUpStateIcon(cellType, missionInfo, uniqueCell_.StateIcon_);
					SetUpUniqueItemIcon(giftType, missionInfo);
					SetUpUniqueAttibuteIcon(attributeSpriteName);
					SetUpUniqueRarityLabel(rarityText);
					SetUpUniqueItemNameLabel(itemName);
					uniqueCell_.CellParent_.cachedGameObject.SetActive(true);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// NEWマーク表示のセットアップ.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="newMarkSprite"></param>
		/// <param name="missionType"></param>
		private void SetUpNewMark(PlayerMissionInfo data, UISprite newMarkSprite, MissionCellType? missionType=null)
		{
			//標準セルと特殊セルの場合によって表示座標が異なるのでセットアップ.
			if(missionType != null)
			{
				// Both cell types set y to 0 here; assigning a Vector2 to localPosition keeps x
				// and sets z to 0.
				float markTopPosY = 0.0f;
				switch (missionType)
				{
					case MissionCellType.NormalCell:
						markTopPosY = 0.0f;
						break;
					case MissionCellType.UniqueCell:
						markTopPosY = 0.0f;
						break;
					default:
						break;
				}
				newMarkSprite.cachedTransform.localPosition = new Vector2(newMarkSprite.cachedTransform.localPosition.x, markTopPosY);
			}
			
			//表示するか.
			bool isDisplay = false;
            // The mark shows only for non-null data that MissionUtility reports as new; null data
            // hides it.
            if (data != null)
            {
                if (MissionUtility.IsNewMission(data))
                {
                    isDisplay = true;
                }
            }
			
			newMarkSprite.cachedGameObject.SetActive(isDisplay);
		}

		/// <summary>
		/// ミッションタイプ表記のついたボードと文字のセットアップ.
		/// </summary>
		/// <param name="data"></param>
		private void SetUpMissionTypeLabelParts(PlayerMissionInfo data, UISprite missionTypeBoard, UILabel missionTypeLabel)
		{
			// Unlike SetUpNewMark there is no null check, so data and its MasterMission must be
			// set.
			MissionType missionType = (MissionType)data.MasterMission.Mission_type;

			bool isDisplayPanel = false;
			string key = string.Empty;
			Color keyColor = Color.white;
			// Only limited-time, daily and weekly missions show the coloured board with a
			// localized label; Normal, TotalRecord and unknown types hide it, the last also
			// logging with a stack trace.
			switch (missionType)
			{
				case MissionType.Normal:
					isDisplayPanel = false;
					break;
				case MissionType.LimitedTimeOnly:
					isDisplayPanel = true;
					key = "Mission_Type_LimitedTimeOnly";
					keyColor = new Color32(34, 182, 0, 255);
					break;
				case MissionType.Daily:
					isDisplayPanel = true;
					key = "Mission_Type_Daily";
					keyColor = new Color32(60, 165, 255, 255);
					break;
				case MissionType.Weekly:
					isDisplayPanel = true;
					key = "Mission_Type_Weekly";
					keyColor = new Color32(255, 79, 144, 255);
					break;
				case MissionType.TotalRecord:
					isDisplayPanel = false;
					break;
				default:
					Log.WithStack("missionType is out range. setup case! (" + missionType + ")");
					break;
			}
			
			// When hidden, the board's previous colour and text stay in place and only its active
			// state changes.
			if (isDisplayPanel)
			{
				missionTypeBoard.color = keyColor;
				missionTypeLabel.text = Localization.Get(key);
			}

			missionTypeBoard.cachedGameObject.SetActive(isDisplayPanel);
		}

		/// <summary>
		/// なんのミッションかの説明文.
		/// </summary>
		/// <param name="cellType"></param>
		/// <param name="data"></param>
		/// <param name="mainLabel"></param>
		private void SetUpMissionNemeLabel(MissionCellType cellType, PlayerMissionInfo data, UILabel mainLabel, MissionCellType? missionType = null)
		{
			//標準セルと特殊セルの場合によって表示座標が異なるのでセットアップ.
			if (missionType != null)
			{
				// Offsets differ by layout, -9.8 for a normal cell versus -81.1 for a unique one;
				// as with the NEW mark, z is reset to 0.
				float labelPosY = 0.0f;
				switch (missionType)
				{
					case MissionCellType.NormalCell:
						labelPosY = -9.8f;
						break;
					case MissionCellType.UniqueCell:
						labelPosY = -81.1f;
						break;
					default:
						break;
				}
				mainLabel.cachedTransform.localPosition = new Vector2(mainLabel.cachedTransform.localPosition.x, labelPosY);
			}

			// Null data clears the text instead of leaving the previous mission's name.
			string txt = string.Empty;
			if (data != null)
			{
				txt = data.MasterMission.Name;
			}

			mainLabel.text = txt;
		}

		/// <summary>
		/// ミッションの現在のステータスを示すアイコン.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="stateObj"></param>
		private void SetUpStateIcon(MissionCellType cellType, PlayerMissionInfo data, MissionStateIconObject stateObj, MissionCellType? missionType = null)
		{
			//標準セルと特殊セルの場合によって表示座標が異なるのでセットアップ.
			if (missionType != null)
			{
				float iconTopPosY = 0.0f;
				switch (missionType)
				{
					case MissionCellType.NormalCell:
						iconTopPosY = -9.8f;
						break;
					case MissionCellType.UniqueCell:
						iconTopPosY = -151.3f;
						break;
					default:
						break;
				}
				stateObj.Parent_.localPosition = new Vector2(stateObj.Parent_.localPosition.x, iconTopPosY);
			}

			//表示するものを決める.
			bool isDisplayNotCleared = false, isDisplayGet = false, isDisplayCleared = false;
			// Display shows the not-cleared icon, Clear the get icon and RewardReceived the
			// cleared icon; any other status hides all three.
			MissionStatusType missionStatus = data.ConvertMissionStatusType();
			switch (missionStatus)
			{
				case MissionStatusType.Display:
					isDisplayNotCleared = true;
					break;
				case MissionStatusType.Clear:
					isDisplayGet = true;
					break;
				case MissionStatusType.RewardReceived:
					isDisplayCleared = true;
					break;
				default:
					break;
			}

			//表示する.
			stateObj.NotClearedIcon_.cachedGameObject.SetActive(isDisplayNotCleared);
			stateObj.GetIcon_.cachedGameObject.SetActive(isDisplayGet);
			stateObj.ClearedIcon_.cachedGameObject.SetActive(isDisplayCleared);
		}

		/// <summary>
		/// normalCellのItemIcon用.
		/// </summary>
		/// <param name="data"></param>
		private void SetUpNormalItemIcon(PlayerMissionInfo data)
		{
			// Null data hides the icon and skips loading.
			if (data == null)
			{
				normalCell_.ItemIcon_.cachedGameObject.SetActive(false);
				return;
			}	

			int imageId = MissionUtility.GetImageFileIdFromMasterMission(data.MasterMission);

			normalCell_.ItemIcon_.cachedGameObject.SetActive(true);
			// The container key is set before LoadTexture so the texture goes into the cache under
			// MissionTopDisplay.TextureCacherKey; the load keys are the master type, the image id
			// from MissionUtility and a fixed case name.
			normalCell_.ItemIcon_.ContainerKey_ = MissionTopDisplay.TextureCacherKey;
			normalCell_.ItemIcon_.LoadTexture(null, null, new string[] { data.MasterMission.Type.ToString(), imageId.ToString(), "Case_MissionRewardIcon" });
		}

		/// <summary>
		/// normalCellのItemName用.
		/// </summary>
		/// <param name="data"></param>
		private void SetUpNormalItemLabel(PlayerMissionInfo data, GiftItemType giftType)
		{
			// Labels start 220 wide and the six listed gift types widen them to 360; e.g. a Card
			// reward gets 360, while any unlisted type keeps 220.
			int itemLabelWidth = 220;
			switch (giftType)
			{
				case GiftItemType.CardHoldLimit:
				case GiftItemType.CostumeHoldLimit:
				case GiftItemType.MusicStage:
				case GiftItemType.Card:
				case GiftItemType.Costume:
				case GiftItemType.CostumeOverLimitMaterial:
					itemLabelWidth = 360;
					break;
				default:
					break;
			}
			normalCell_.ItemLabel_.width = itemLabelWidth;

			// data must be non-null here, since this method has no null guard.
			normalCell_.ItemLabel_.text = data.GetRewardItemNameFromMaster();
		}

		/// <summary>
		/// normalCellのItemNum用.
		/// </summary>
		/// <param name="data"></param>
		private void SetUpNormalItemNum(PlayerMissionInfo data, GiftItemType giftType)
		{
			normalCell_.ItemNum_.text = data.GetRewardItemNumFromMaster(true);
		}

		/// <summary>
		/// uniqueCellのItemIcon用.
		/// </summary>
		/// <param name="giftType"></param>
		/// <param name="data"></param>
		private void SetUpUniqueItemIcon(GiftItemType giftType, PlayerMissionInfo data)
		{
			// Both icons are hidden first, so null data or a gift type other than Costume and Card
			// leaves no icon; the mission's master Id is the texture key in both cases.
			uniqueCell_.ItemIconCard_.cachedGameObject.SetActive(false);
			uniqueCell_.ItemIconCostume_.cachedGameObject.SetActive(false);

			if (data == null)
			{
				return;
			}

			switch (giftType)
			{
				case GiftItemType.Costume:
					uniqueCell_.ItemIconCostume_.cachedGameObject.SetActive(true);
					uniqueCell_.ItemIconCostume_.ContainerKey_ = MissionTopDisplay.TextureCacherKey;
					uniqueCell_.ItemIconCostume_.LoadTexture(data.MasterMission.Id.ToString());
					break;
				case GiftItemType.Card:
					uniqueCell_.ItemIconCard_.cachedGameObject.SetActive(true);
					uniqueCell_.ItemIconCard_.ContainerKey_ = MissionTopDisplay.TextureCacherKey;
					uniqueCell_.ItemIconCard_.LoadTexture(data.MasterMission.Id.ToString());
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// uniqueCellのAttributeIcon用.
		/// </summary>
		/// <param name="spriteName"></param>
		private void SetUpUniqueAttibuteIcon(string spriteName)
		{
			// Null becomes an empty string so the sprite name is cleared rather than set to null;
			// the rarity and item name setters below follow the same rule.
			if (spriteName == null)
			{
				spriteName = string.Empty;
			}
			uniqueCell_.AttributeIcon_.spriteName = spriteName;
		}

		/// <summary>
		/// uniqueCellのRarity表示用.
		/// </summary>
		/// <param name="rarityText"></param>
		private void SetUpUniqueRarityLabel(string rarityText)
		{
			if (rarityText == null)
			{
				rarityText = string.Empty;
			}

			uniqueCell_.RarityLabel_.text = rarityText;
		}

		/// <summary>
		/// uniqueCellのアイテム名セットアップ.
		/// </summary>
		/// <param name="itemName"></param>
		private void SetUpUniqueItemNameLabel(string itemName)
		{
			if (itemName == null)
			{
				itemName = string.Empty;
			}

			uniqueCell_.ItemLabel_.text = itemName;
		}

		/// <summary>
		/// アトリビュートのサークルスプライトを返す.
		/// </summary>
		/// <param name="attributeNo"></param>
		/// <returns></returns>
		private string GetSpriteNameOfGirlAttributeCircle(int attributeNo)
		{
			// The attribute number is converted first; the five colours map to fixed sprite names
			// and any other attribute returns an empty string, which SetUpUniqueAttibuteIcon
			// writes as it is.
			ValdezoAttribute attribute = ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(attributeNo);

			switch (attribute)
			{
				case ValdezoAttribute.Blue:
					return "SelectCenterGirl_AttributeBlue";
				case ValdezoAttribute.Green:
					return "SelectCenterGirl_AttributeGreen";
				case ValdezoAttribute.Orange:
					return "SelectCenterGirl_AttributeOrange";
				case ValdezoAttribute.Pink:
					return "SelectCenterGirl_AttributePink";
				case ValdezoAttribute.Yellow:
					return "SelectCenterGirl_AttributeYellow";
			}
			return string.Empty;
		}

		/// <summary>
		/// 特殊タイプの固有情報を探してくる.
		/// type: Costume, Card.
		/// data: データ.
		/// </summary>
		/// <param name="attributeSpriteName"></param>
		/// <param name="rarityText"></param>
		/// <param name="itemLabel"></param>
		private void FindItemInfomation(GiftItemType type, PlayerMissionInfo data, out string attributeSpriteName, out string rarityText, out string itemLabel)
		{
			// All outputs start empty because each failed lookup returns early with whatever was
			// filled so far; e.g. a costume with no rarity entry yields its sprite and name but an
			// empty rarity.
			attributeSpriteName = string.Empty;
			rarityText = string.Empty;
			itemLabel = string.Empty;

			if (data == null)
			{
				return;
			}

			// Gift types other than Costume and Card leave all three outputs empty.
			switch (type)
			{
				case GiftItemType.Costume:
					// Costumes are found by the mission's master Id, the same Id used as the icon
					// texture key; a missing costume returns without logging, while a missing card
					// logs an error.
					MasterCostume costumeMaster = FindData.GetMasterCostume(data.MasterMission.Id);
					if (costumeMaster == null)
					{
						return;
					}
					attributeSpriteName = GetSpriteNameOfGirlAttributeCircle(costumeMaster.Category);
					itemLabel = costumeMaster.Name;
					MasterCostumeRarity costumeRarityMaster = FindData.GetMasterCostumeRarity(costumeMaster.Rarity);
					if (costumeRarityMaster == null)
					{
						return;
					}
					rarityText = costumeRarityMaster.Name;
					break;
				case GiftItemType.Card:
					// For cards the item label is the character's name, read last, so a missing
					// rarity also leaves the name empty.
					MasterCard cardMaster = FindData.GetMasterCard(data.MasterMission.Id);
					if (cardMaster == null)
					{
						Log.Error("FindItemInfomation Log: cardMaster is null.");
						return;
					}
					attributeSpriteName = GetSpriteNameOfGirlAttributeCircle(cardMaster.Category);
					MasterCardRarity cardRarityMaster = FindData.GetMasterCardRarity(cardMaster.Rarity);
					if (cardRarityMaster == null)
					{
						return;
					}
					rarityText = cardRarityMaster.Name;
					MasterCharacter characterMaster = FindData.GetMasterCharacter(cardMaster.Character_id);
					if (characterMaster == null)
					{
						Log.Error("FindItemInfomation Log: characterMaster is null.");
						return;
					}
					itemLabel = characterMaster.Character_name;
					break;
			}
		}
	}
}
