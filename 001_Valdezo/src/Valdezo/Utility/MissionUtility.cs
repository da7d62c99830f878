/*
 * Static helpers for the mission screen. They sort player missions into tabs, decide from game
 * time whether a mission may be shown, and order each tab's list. They track whether a mission is
 * new and build display values for a mission cell: size, reward name, reward count and image file
 * id. Data comes from DataManager (player data, game time, master data, user preferences) and
 * FindData lookups. IsNewMission reads what AddMissionHistory writes: Normal and TotalRecord
 * missions go through BrowseUtility, while recurring types go through MissionReuseBrowseHistory.
 * GetSortMissionList calls IsNewMission for every element, so sort order depends on the browse
 * history saved at that moment.
 */
using System;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Mission.Top;
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

namespace Valdezo.Utility
{
	/// <summary>
	/// Misson ユーティリティー.
	/// </summary>
	public static class MissionUtility
	{

		#region Constants
		//=====================================
		// 定数
		//=====================================

		/// <summary>
		/// 最大表示可能バッチ数
		/// </summary>
		public const int MaxRewardNoticeBadge = 99;

		/// <summary>
		/// 変更対象となる画像名
		/// </summary>
		public const string ChangeImageMissionReward = "Case_MissionRewardIcon";

		/// <summary>
		/// NewMarkの計算用PosY定数
		/// </summary>
		public const float DefaultNewMarkPosY = 0;

		/// <summary>
		/// NewMarkの計算用PosY定数
		/// </summary>
		public const float UniqueNewMarkPosY = 0;

		/// <summary>
		/// 名前ラベルの計算用PosY定数
		/// </summary>
		public const float DefaultNameLabelPosY = -9.8f;

		/// <summary>
		/// 名前ラベルの計算用PosY定数
		/// </summary>
		public const float UniqueNameLabelPosYPOSY = -81.1f;

		/// <summary>
		/// ステートアイコンの計算用PosY定数
		/// </summary>
		public const float DefaultStateIconPosY = -9.8f;

		/// <summary>
		/// ステートアイコンの計算用PosY定数
		/// </summary>
		public const float UniqueStateIconPosY = -151.3f;

		/// <summary>
		/// コレクション更新時のセルサイズ
		/// </summary>
		public static readonly Vector2 CellSizeDefault = new Vector2(1354, 150);

		/// <summary>
		/// コレクション更新時のセルサイズ
		/// </summary>
		public static readonly Vector2 CellSizeUnique = new Vector2(1354, 292);

		/// <summary>
		/// NoticeBadgeの背景サイズ
		/// </summary>
		public static readonly int DefaultNoticeBadgeBgSizeX = 50;

		/// <summary>
		/// 二桁以上の時に背景幅を増やす際のサイズ
		/// </summary>
		public static readonly int AddNoticeBadgeBgSizeX = 10;

		#endregion Constants

		/// <summary>
		/// ミッション情報からタブモードを取得する
		/// </summary>
		/// <returns>The tab mode grom mission type.</returns>
		/// <param name="missionInfo">Mission info.</param>
		public static MissionTabMode? GetTabModeFromMissionType(
			PlayerMissionInfo missionInfo)
		{
			// Only the wrapper is tested here; a null input logs with stack and yields no tab, so
			// callers must handle a null result.
			if (missionInfo == null)
			{
				Valdezo.Debug.Log.WithStack("missionInfo is null. ", true);
				return null;
			}

			// Status is stored as an int; a value that matches no case below falls to default and
			// gives null.
			MissionStatusType status
				= (MissionStatusType)missionInfo.MissionInfo.Status;

			MissionType missionType
				= (MissionType)missionInfo.MasterMission.Mission_type;

			// Status decides first and type second. For example, a Daily mission in Clear goes to
			// the Normal tab, and the same mission after RewardReceived goes to AllGotItem
			// whatever its type.
			switch (status)
			{
				case MissionStatusType.Display:
				case MissionStatusType.Clear:
					switch (missionType)
					{
						case MissionType.Normal:
						case MissionType.LimitedTimeOnly:
						case MissionType.Daily:
						case MissionType.Weekly:
							return MissionTabMode.Normal;
						case MissionType.TotalRecord:
							return MissionTabMode.TotalRecode;
						default:
							return null;
					}
				case MissionStatusType.RewardReceived:
					return MissionTabMode.AllGotItem;
				default:
					return null;
			}
		}

		/// <summary>
		/// 表示可能時間内かをチェック
		/// </summary>
		/// <returns><c>true</c>, if mission open time was ised, <c>false</c> otherwise.</returns>
		/// <param name="missionInfo">Mission info.</param>
		public static bool IsMissionOpenTime(
			PlayerMissionInfo missionInfo)
		{
			// A missing wrapper or master record counts as not open, so the mission is hidden
			// rather than throwing.
			if (missionInfo == null || missionInfo.MasterMission == null)
			{
				Log.WithStack("missionInfo is null.", true);
				return false;
			}

			// Two clocks are used. The DateTime is compared with the master Open_date, while the
			// int game time is compared with the player-side OpenTime and LimitedEndTime, which
			// share its unit.
			DateTime systemNow = DataManager.Instance.GetGameTime();
			int gameTime = DataManager.GameTime;

			DateTime openDate = missionInfo.MasterMission.Open_date;
			int openTime = missionInfo.MissionInfo.OpenTime;
			int limitedEndTime = missionInfo.MissionInfo.LimitedEndTime;

			// ゲーム上の時間がミッションの公開日を超えていないかチェック
			if (systemNow < openDate)
			{
				// Before the master open date no mission type is shown, including Normal and
				// TotalRecord.
				return false;
			}

			MissionType missionType
				= (MissionType)missionInfo.MasterMission.Mission_type;

			// ミッション表示条件の判定
			switch (missionType)
			{
				// Once the open date has passed, these two types need no time window.
				case MissionType.Normal:
				case MissionType.TotalRecord:
					// 通常ミッション & 総合記録はそのまま表示に進む
					return true;
				case MissionType.LimitedTimeOnly:
				case MissionType.Daily:
				case MissionType.Weekly:
					{
						// 現在時間が終了時間を超えている && 表示状態以外
						bool isEndTime
							= (gameTime >= limitedEndTime &&
							   missionInfo.MissionInfo.Status != (int)MissionStatusType.Display);

						// An OpenTime of 0 or less never shows. Example: openTime 1000,
						// limitedEndTime 2000, gameTime 2500. A Clear mission gives isEndTime true
						// and returns false. A mission still in Display gives isEndTime false and
						// returns true, so it stays visible after its end time.
						if (openTime > 0 && openTime <= gameTime && !isEndTime)
						{
							return true;
						}
					}
					// A window that fails, and any type not listed, reaches the false below.
					break;
			}

			return false;
		}

		/// <summary>
		/// タブごとにミッション一覧をソートして取得
		/// </summary>
		/// <returns>The sort mission list.</returns>
		/// <param name="originalList">Original list.</param>
		/// <param name="tabMode">Tab mode.</param>
		public static List<PlayerMissionInfo> GetSortMissionList(
			this List<PlayerMissionInfo> originalList,
			MissionTabMode tabMode)
		{
			// Stays empty for a tab mode with no case, so callers get an empty list rather than
			// null.
			List<PlayerMissionInfo> sortedList = new List<PlayerMissionInfo>();

			switch (tabMode)
			{
				case MissionTabMode.Normal:

					// Each orderby re-sorts the whole sequence and keeps the earlier order for
					// ties. The effective priority is cleared first, then new first, then mission
					// type rank ascending, then missions with a positive Sort_value, then
					// Sort_value ascending, then OpenTime ascending. Example: two cleared, not-new
					// missions of type Daily (rank 2) and Normal (rank 100) come out Daily then
					// Normal.
					var normalSort
						= from data_ in originalList
						  let isClear = MissionStatusTypeConverter.ConvertMissionStatusTypeFromInt(data_.MissionInfo.Status) == MissionStatusType.Clear
						  let isNew = IsNewMission(data_)
						  let missionTypeValue = GetMissionTypeSort(data_.MasterMission)
						  let isAvailableSortValue = IsAvailableSortValue(data_.MasterMission)

						  // 後に並べた条件ほど優先される
						  orderby data_.MissionInfo.OpenTime
						  orderby data_.MasterMission.Sort_value
						  orderby isAvailableSortValue descending
						  orderby missionTypeValue

						  // クリア済み優先、次にNEW優先
						  orderby isNew descending
						  orderby isClear descending
						  select data_;

					// The query runs lazily, so IsNewMission and the other let values are computed
					// during this loop.
					foreach (PlayerMissionInfo info in normalSort)
					{
						sortedList.Add(info);
					}

					break;
				case MissionTabMode.TotalRecode:

					// Same keys as the Normal tab except the mission type rank, so only clear/new
					// state, sort value and OpenTime decide the order.
					var totalRecordSort
						= from data_ in originalList
						  let isClear = MissionStatusTypeConverter.ConvertMissionStatusTypeFromInt(data_.MissionInfo.Status) == MissionStatusType.Clear
						  let isNew = IsNewMission(data_)
						  let isAvailableSortValue = IsAvailableSortValue(data_.MasterMission)

						  // 後に並べた条件ほど優先される
						  orderby data_.MissionInfo.OpenTime
						  orderby data_.MasterMission.Sort_value
						  orderby isAvailableSortValue descending

						  // クリア済み優先、次にNEW優先
						  orderby isNew descending
						  orderby isClear descending
						  select data_;

					foreach (PlayerMissionInfo info in totalRecordSort)
					{
						sortedList.Add(info);
					}

					break;
				case MissionTabMode.AllGotItem:

					// Uses the same key chain as the TotalRecode tab.
					var rewordedSort
						= from data_ in originalList
						  let isClear = MissionStatusTypeConverter.ConvertMissionStatusTypeFromInt(data_.MissionInfo.Status) == MissionStatusType.Clear
						  let isNew = IsNewMission(data_)
						  let isAvailableSortValue = IsAvailableSortValue(data_.MasterMission)

						  // 後に並べた条件ほど優先される
						  orderby data_.MissionInfo.OpenTime
						  orderby data_.MasterMission.Sort_value
						  orderby isAvailableSortValue descending

						  // クリア済み優先、次にNEW優先
						  orderby isNew descending
						  orderby isClear descending
						  select data_;

					foreach (PlayerMissionInfo info in rewordedSort)
					{
						sortedList.Add(info);
					}

					break;
				default:
					// An unhandled mode is logged with stack, and the empty list is returned.
					Log.WithStack("tabMode is out range. setup case!(" + tabMode + ")", true);
					break;
			}

			return sortedList;
		}

		/// <summary>
		/// SortValueが有効かチェック
		/// </summary>
		/// <returns><c>true</c>, if available sort value was ised, <c>false</c> otherwise.</returns>
		/// <param name="masterMission">Master mission.</param>
		private static bool IsAvailableSortValue(MasterMission masterMission)
		{
			// A Sort_value of zero or below counts as unset, so such missions follow all missions
			// with a real sort value. For example, values 3, 1, 0 sort as 1, 3, 0.
			return masterMission.Sort_value > 0;
		}

		/// <summary>
		/// MissionTypeのソート順取得
		/// ※番号が低い方が先に表示される（通常ミッションが最大値にすること）
		/// </summary>
		/// <returns>The mission type.</returns>
		/// <param name="masterMission">Master mission.</param>
		private static int GetMissionTypeSort(MasterMission masterMission)
		{
			MissionType missionType = (MissionType)masterMission.Mission_type;

			// The ranks are ascending, so LimitedTimeOnly comes before Daily, Daily before Weekly,
			// and every other type takes 100 and comes after them.
			switch (missionType)
			{
				case MissionType.LimitedTimeOnly:
					return 1;
				case MissionType.Daily:
					return 2;
				case MissionType.Weekly:
					return 3;
				default:
					return 100;
			}
		}

		/// <summary>
		/// 新規情報かをMissionTypeから参照して検索
		/// </summary>
		/// <returns><c>true</c>, if new mission was ised, <c>false</c> otherwise.</returns>
		/// <param name="missionInfo">Mission info.</param>
		public static bool IsNewMission(PlayerMissionInfo missionInfo)
		{
			MissionType missionType
				= (MissionType)missionInfo.MasterMission.Mission_type;
			// Normal and TotalRecord use the per-id BrowseUtility history. Recurring types compare
			// against a stored OpenTime, so a new cycle can mark them new again. Unknown types log
			// and report not new.
			switch (missionType)
			{
				case MissionType.Normal:
				case MissionType.TotalRecord:
					return BrowseUtility.IsNew(missionInfo.MissionInfo.MissionId, Browse.Mission);
				case MissionType.LimitedTimeOnly:
				case MissionType.Daily:
				case MissionType.Weekly:
					return IsNewReuseMission(missionInfo);
				default:
					Log.WithStack("missionType is out range.(" + missionType + ")", true);
					return false;
			}
		}

		/// <summary>
		/// 周回ミッションが新規かをチェック
		/// </summary>
		/// <returns><c>true</c>, if reuse mission was ised, <c>false</c> otherwise.</returns>
		/// <param name="missionInfo">Mission info.</param>
		private static bool IsNewReuseMission(PlayerMissionInfo missionInfo)
		{
			Dictionary<int, int> historyDic
				= DataManager.UserPreference.MissionReuseBrowseHistory;

			int key = missionInfo.MissionInfo.MissionId;
			// A recurring mission never recorded in the dictionary is new.
			if (!historyDic.ContainsKey(key))
			{
				return true;
			}

			// OpenTimeの値が異なっている
			if (historyDic[key] != missionInfo.MissionInfo.OpenTime)
			{
				// A recorded OpenTime that differs means a later cycle has opened. For example,
				// stored 1000 against current 2000 makes the mission new again.
				return true;
			}

			return false;
		}

		/// <summary>
		/// ミッションの既読情報をUserPreferenceへ保存
		/// </summary>
		/// <param name="missionInfoList">Mission info list.</param>
		public static void AddMissionHistory(List<PlayerMissionInfo> missionInfoList)
		{
			// A null list returns without saving the user preferences.
			if (missionInfoList == null) return;

			List<int> saveMissionIdList = new List<int>();

			// Each mission is routed by type to one of two histories. Plain ids are batched into a
			// single BrowseUtility call, and recurring missions update the dictionary entry by
			// entry.
			foreach (PlayerMissionInfo info in missionInfoList)
			{
				MissionType missionType
					= (MissionType)info.MasterMission.Mission_type;
				switch (missionType)
				{
					case MissionType.Normal:
					case MissionType.TotalRecord:
						saveMissionIdList.Add(info.MissionInfo.MissionId);
						break;
					case MissionType.LimitedTimeOnly:
					case MissionType.Daily:
					case MissionType.Weekly:
						// Changes only the in-memory dictionary; it reaches storage only through
						// one of the two save paths below.
						AddMissionReuseHistory(info);
						break;
					default:
						Log.WithStack("missionType is out range.(" + missionType + ")", true);
						break;
				}
			}

			// The else branch covers a batch that holds only recurring missions, whose dictionary
			// changes would otherwise not be saved.
			if (saveMissionIdList.Count > 0)
			{
				BrowseUtility.AddHistory(saveMissionIdList, Browse.Mission);
			}
			else
			{
				// Save()をBrowseUtilityのAddHistory処理内にあるので
				// 空の場合ここで行う
				UserPreferenceUtility.Save(DataManager.UserPreference);
			}
		}

		/// <summary>
		/// 周回ミッションの既読履歴を保存
		/// </summary>
		/// <param name="missionInfo">Mission info.</param>
		private static void AddMissionReuseHistory(PlayerMissionInfo missionInfo)
		{
			Dictionary<int, int> historyDic
				= DataManager.UserPreference.MissionReuseBrowseHistory;

			int key = missionInfo.MissionInfo.MissionId;
			int value = missionInfo.MissionInfo.OpenTime;
			// Acts as an upsert that stores the current OpenTime, so IsNewReuseMission returns
			// false until the mission's OpenTime changes.
			if (historyDic.ContainsKey(key))
			{
				historyDic[key] = missionInfo.MissionInfo.OpenTime;
			}
			else
			{
				DataManager.UserPreference.MissionReuseBrowseHistory
					.Add(key, value);
			}
		}

		/// <summary>
		/// AS側で管理されているプレイヤーのミッション一覧を取得
		/// </summary>
		/// <returns>The mission list.</returns>
		public static List<PlayerMissionInfo> GetPlayerMissionList()
		{
			// Returns the list held by PlayerData, with no filtering or sorting; use
			// GetSortMissionList for tab order.
			return DataManager.PlayerData.PlayerMissionList;
		}

		/// <summary>
		/// 現時点でアクセス可能なミッション進捗状況一覧を取得
		/// </summary>
		/// <returns>The mission progress list.</returns>
		public static List<MissionProgressInfo> GetMissionProgressList()
		{
			ResponseMissionProgressList responseList
				= DataManager.ResponseMissionProgressList;

			// The progress response is null until it has been fetched, and then this returns null,
			// so callers must check the result.
			if (responseList == null)
			{
				Log.WithStack("ResponseMissionProgressList is null. Get API!", true);
				return null;
			}

			return responseList.MissionProgressList;
		}

		/// <summary>
		/// ミッション情報よりGiftType(報酬種別)を取得
		/// </summary>
		/// <returns>The gift type grom missions.</returns>
		/// <param name="data">Data.</param>
		public static GiftItemType GetGiftTypeFromMissionInfo(
			PlayerMissionInfo data)
		{
			if (data == null)
			{
				return GiftItemType.None;
			}

			// The master Type int is cast straight to GiftItemType; MasterMission is not checked
			// for null here.
			return (GiftItemType)data.MasterMission.Type;
		}

		/// <summary>
		/// ミッション情報よりセルのサイズを取得
		/// </summary>
		/// <returns>The cell size.</returns>
		/// <param name="data">Data.</param>
		public static Vector2 GetCellSize(this PlayerMissionInfo data)
		{
			// Chains gift type to cell type to pixel size.
			return GetCellSize(
				ConvertCellTypeFromGiftType(
					GetGiftTypeFromMissionInfo(data)));
		}

		/// <summary>
		/// セルタイプをもとにセルサイズを取得
		/// </summary>
		/// <returns>The cell size.</returns>
		/// <param name="cellType">Cell type.</param>
		public static Vector2 GetCellSize(MissionCellType cellType)
		{
			switch (cellType)
			{
				case MissionCellType.NormalCell:
					return CellSizeDefault;
				case MissionCellType.UniqueCell:
					return CellSizeUnique;
				default:
					// A cell type with no case gets a zero size.
					return Vector2.zero;
			}
		}

		/// <summary>
		/// 報酬種別からセルタイプを返します。
		/// </summary>
		/// <returns>The cell type from gift.</returns>
		/// <param name="giftType">Gift type.</param>
		public static MissionCellType ConvertCellTypeFromGiftType(
			GiftItemType giftType)
		{
			// Every gift type currently maps to NormalCell, so the extension above always yields
			// CellSizeDefault (1354 by 150).
			return MissionCellType.NormalCell;
		}

		/// <summary>
		/// 報酬アイテム名をMasterDataから取得する
		/// </summary>
		/// <returns>The reward name string from master.</returns>
		public static string GetRewardItemNameFromMaster(
			this PlayerMissionInfo missionInfo)
		{
			// The placeholder survives a null input and any failed Costume, MusicStage or Card
			// lookup, because those cases only break.
			string itemName = "---";

			if (missionInfo == null)
			{
				Valdezo.Debug.Log.Error("GetRewardNameStringFromMaster() Error: missionInfo is null!");
				return itemName;
			}

			GiftItemType giftType
				= MissionUtility.GetGiftTypeFromMissionInfo(missionInfo);

			switch (giftType)
			{
				case GiftItemType.Costume:
					{
						// MasterMission.Id acts as the key of the reward's own master record for
						// each gift type below.
						MasterCostume targetCotume
							= FindData.GetMasterCostume(missionInfo.MasterMission.Id);

						if (targetCotume == null)
						{
							// This break leaves the inner block and the switch, so the placeholder
							// is returned.
							break;
						}

						itemName = targetCotume.Name;
					}

					break;
				case GiftItemType.MusicStage:
					{
						MasterMusicProfile targetMusicProfile
							= FindData.GetMasterMusicProfile(missionInfo.MasterMission.Id);

						if (targetMusicProfile == null)
						{
							break;
						}

						itemName = targetMusicProfile.Name;
					}
					break;
				case GiftItemType.Card:
					{
						MasterCard targetCard
							= FindData.GetMasterCard(missionInfo.MasterMission.Id);

						if (targetCard == null)
						{
							break;
						}

						MasterCharacter targetCharacter
							= FindData.GetMasterCharacter(targetCard.Character_id);
						if (targetCharacter == null)
						{
							break;
						}

						MasterCardRarity targetRarity
							= FindData.GetMasterCardRarity(targetCard.Rarity);
						if (targetRarity == null)
						{
							break;
						}

						// Builds an optional bracketed card name, then the character name, a space
						// and the rarity name. For example, card "A", character "B" and rarity "R"
						// give "[A]B R", and an empty card name gives "B R".
						itemName = string.Empty;

						if (!string.IsNullOrEmpty(targetCard.Name))
						{
							itemName = "[" + targetCard.Name + "]";
						}

						itemName += targetCharacter.Character_name;

						itemName += " " + targetRarity.Name;
					}
					break;
				case GiftItemType.LoveCrystal:
					{
						MasterCardEvolveItem targetItem
							= FindData.GetMasterCardEvolveItem(missionInfo.MasterMission.Id);

						if (targetItem == null)
						{
							break;
						}

						// The prefix is the converter's display name for the gift type built from
						// this int, and the item name follows in parentheses. An empty item name
						// leaves the result as an empty string, not the placeholder.
						int loveCrystalType = 26;
						itemName = string.Empty;
						if (!string.IsNullOrEmpty(targetItem.Name))
						{
							itemName
								= GiftItemTypeConverter.ConvertNameFromGiftItemType(GiftItemTypeConverter.ConvertGiftItemTypeFromInt(loveCrystalType))
								  + "(" + targetItem.Name + ")";
						}
					}
					break;
				case GiftItemType.Item:
					// Unlike the cases above, a missing item gives an empty string plus an error
					// log rather than the placeholder.
					itemName = string.Empty;
					MasterItem itemData
						= DataManager.MasterData.MasterItem.Find(
							  (obj) => obj.Item_id == missionInfo.MasterMission.Id);

					if (itemData != null)
					{
						itemName = itemData.Name;
					}
					else
					{
						Log.Error("該当のアイテムが見つかりませんでした。");
					}

					break;
				default:
					// Any other gift type takes its text from the master mission itself.
					itemName = missionInfo.MasterMission.GetGiftText();
					break;
			}

			return itemName;
		}

		/// <summary>
		/// 報酬アイテム数をMasterDataから取得する
		/// </summary>
		/// <returns>The reward item number from master.</returns>
		public static string GetRewardItemNumFromMaster(
			this PlayerMissionInfo missionInfo,
			bool addNumCaption)
		{
			// The placeholder is returned only for a null input.
			string rewardCountString = "---";

			if (missionInfo == null)
			{
				Valdezo.Debug.Log.Error("GetRewardItemNumFromMaster() Error: missionInfo is null!");
				return rewardCountString;
			}

			GiftItemType giftType
				= MissionUtility.GetGiftTypeFromMissionInfo(missionInfo);

			switch (giftType)
			{
				case GiftItemType.Card:
				case GiftItemType.Costume:
				case GiftItemType.MusicStage:
					// Card, Costume and MusicStage rewards show no count, so an empty string is
					// returned.
					rewardCountString = string.Empty;
					break;
				default:
					// For example, a Count of 5 gives "5", followed by GetGiftNumCaption's text
					// when addNumCaption is true.
					rewardCountString = missionInfo.MasterMission.Count.ToString();
					if (addNumCaption)
					{
						rewardCountString
							= rewardCountString +
							  missionInfo.MasterMission.GetGiftNumCaption();
					}
					break;
			}

			return rewardCountString;
		}

		/// <summary>
		/// ミッション情報よりImageFileIDを取り出す。
		/// </summary>
		/// <returns>The image file identifier grom master mission.</returns>
		/// <param name="masterMission">Master mission.</param>
		public static int GetImageFileIdFromMasterMission(
			MasterMission masterMission)
		{
			// 通常ファイル名
			int fileId = 0;

			if (masterMission == null)
			{
				Log.Error("GetImageFileIdFromMasterMission Log: masterMission is null! return Default Value ”0”");
				// A null master gives file id 0 after an error log.
				return fileId;
			}

			// Converts through GiftItemTypeConverter, whereas GetGiftTypeFromMissionInfo casts the
			// int directly.
			GiftItemType giftType
				= GiftItemTypeConverter.ConvertGiftItemTypeFromInt(masterMission.Type);

			MasterMusic targetMusic;
			switch (giftType)
			{
				case GiftItemType.MusicStage:
					{
						targetMusic
							= FindData.GetMasterMusic(masterMission.Id);

						if (targetMusic == null)
						{
							Log.Error("Not Found MasterMusic!");
						}
						else
						{
							// Music rewards use the music's resource id; when the lookup fails,
							// the id stays 0.
							fileId = targetMusic.Music_recouce_id;
						}
					}
					break;
				default:
					// For every other gift type, the master mission Id is used as the file id.
					fileId = masterMission.Id;
					break;
			}

			return fileId;
		}

		//#######################################################
		// Conditional Method.
		//#######################################################
		/// <summary>
		/// 現在の情報ログ
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		public static void MissionInfoLog(
			string beforeLogText,
			PlayerMissionInfo missionInfo,
			bool isError)
		{
			// The method is Conditional on DEBUG, so calls to it and their arguments are dropped
			// from builds without that symbol. Placeholders 0 to 6 are filled by the Format call
			// below.
			string logText = "<<<<<<<<PlayerMissionInfoLog>>>>>>>> \n"
							 + "[ID]: {0}. \n"
							 + "[MissionType]: {1}. \n"
							 + "[Status]: {2}. \n"
							 + "[Name]: {3}. \n"
							 + "[OpenTime]: {4}. \n"
							 + "[EndTime]: {5}. \n"
							 + "[ReleaseTime]: {6}. \n";

			// Mixes player-side fields (id, status, times) with master fields (type, name, open
			// date) and casts the int codes to their enums for readable output.
			logText
				= string.Format(logText,
								missionInfo.MissionInfo.MissionId,
								(MissionType)missionInfo.MasterMission.Mission_type,
								(MissionStatusType)missionInfo.MissionInfo.Status,
								missionInfo.MasterMission.Name,
								missionInfo.MissionInfo.OpenTime,
								missionInfo.MissionInfo.LimitedEndTime,
								missionInfo.MasterMission.Open_date.ToStringEasy());

			// An optional header is logged as a separate entry with the same severity before the
			// mission details.
			if (!string.IsNullOrEmpty(beforeLogText))
			{
				Log.WithStack(beforeLogText, isError);
			}

			Log.WithStack(logText, isError);
		}

		/// <summary>
		/// 現在の情報ログ
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		public static void MissionInfoLog(
			string beforeLogText,
			MissionInfo missionInfo,
			bool isError)
		{
			// This overload logs a bare MissionInfo, so only the player-side fields are available,
			// without a master type, name or open date.
			string logText
				= "<<<<<<<<MissionInfoLog>>>>>>>> \n"
				  + "[ID]: {0}. \n"
				  + "[Status]: {1}. \n"
				  + "[OpenTime]: {2}. \n"
				  + "[EndTime]: {3}. \n";

			logText
				= string.Format(
					  logText,
					  missionInfo.MissionId,
					  (MissionStatusType)missionInfo.Status,
					  missionInfo.OpenTime,
					  missionInfo.LimitedEndTime);

			// The header is skipped when it is null or empty, as in the other overload.
			if (!string.IsNullOrEmpty(beforeLogText))
			{
				Log.WithStack(beforeLogText, isError);
			}

			Log.WithStack(logText, isError);
		}
	}
}
