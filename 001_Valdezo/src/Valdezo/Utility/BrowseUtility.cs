/*
 * Keeps, for each Browse category, a list of ids the user has already seen, and turns that history
 * plus player and master data into badge counts. GetHistoryById and SetHistoryById map each Browse
 * value to one list property of DataManager.UserPreference.BrowseHistory. IsNew tests an id
 * against that list. AddHistory appends ids, drops duplicates, stores the result through
 * SetHistoryById and saves the whole preference object. IsShowBadge counts pending items per badge
 * category, checking several categories against these histories. FixCenterGirlFlag removes
 * center-girl entries for avatars the player's level has not reached.
 */
namespace Valdezo.Utility
{
	using Data;
		using System.Collections;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// 閲覧履歴ユーティリティ
	/// </summary>
	public static class BrowseUtility
	{
		/// <summary>
		/// Ids of one-time notices kept in the Browse.FirstPopup history.
		/// </summary>
		public static class Firsts
		{
			/// <summary>
			/// Used as the id checked against Browse.FirstPopup, for example
			/// Firsts.SupportGirlSetting.IsNew(Browse.FirstPopup) through the extension methods
			/// below.
			/// </summary>
			public const int SupportGirlSetting = 1;
		}

		/// <summary>
		/// 履歴情報の取得
		/// </summary>
		public static List<int> GetHistoryById(Browse type)
		{
			// A Browse value with no case below leaves this null, and IsNew and AddHistory use the
			// result without a null check, so every category used with them needs a case here.
			List<int> list = null;
			switch (type)
			{
				// Browse.Girls reads the Card list, which is the same list IsCardNew and
				// AddCardHistory use, so the obsolete and current calls share one history.
				case Browse.Girls: list = DataManager.UserPreference.BrowseHistory.Card; break;
				case Browse.Avatar: list = DataManager.UserPreference.BrowseHistory.Avatar; break;
				case Browse.AvatarChoice: list = DataManager.UserPreference.BrowseHistory.AvatarChoice; break;
				case Browse.AvatarPlayMusic: list = DataManager.UserPreference.BrowseHistory.AvatarPlayMusic; break;

				case Browse.AvatarDressed: list = DataManager.UserPreference.BrowseHistory.AvatarDressed; break;
				case Browse.Costume: list = DataManager.UserPreference.BrowseHistory.Costume; break;
				case Browse.CostumeDressed: list = DataManager.UserPreference.BrowseHistory.CostumeDressed; break;
				case Browse.Character: list = DataManager.UserPreference.BrowseHistory.Character; break;
				case Browse.Unit: list = DataManager.UserPreference.BrowseHistory.Unit; break;
				case Browse.StoryView: list = DataManager.UserPreference.BrowseHistory.StoryView; break;
				case Browse.Story: list = DataManager.UserPreference.BrowseHistory.Story; break;
				case Browse.Episode: list = DataManager.UserPreference.BrowseHistory.Episode; break;
				case Browse.Mission: list = DataManager.UserPreference.BrowseHistory.Mission; break;
				case Browse.News: list = DataManager.UserPreference.BrowseHistory.News; break;
				case Browse.Rivalschool: list = DataManager.UserPreference.BrowseHistory.RivalSchool; break;
				case Browse.FirstPopup: list = DataManager.UserPreference.BrowseHistory.FirstPopup; break;
				// Several categories map to properties with different names (this one, Rivalschool
				// and SeasonCampaign). SetHistoryById must keep exactly the same pairing, or a
				// later read returns a list other than the one written.
				case Browse.AvatarsIntroductionAnimation: list = DataManager.UserPreference.BrowseHistory.FirstAvatarReleaseLevel; break;
				case Browse.CenterGirl: list = DataManager.UserPreference.BrowseHistory.CenterGirl; break;
				case Browse.EventStory: list = DataManager.UserPreference.BrowseHistory.EventStory; break;
				case Browse.AvatarTalk: list = DataManager.UserPreference.BrowseHistory.AvatarTalk; break;
				case Browse.Prologue: list = DataManager.UserPreference.BrowseHistory.Prologue; break;
				case Browse.EventHowToPlayNew: list = DataManager.UserPreference.BrowseHistory.EventHowToPlayNew; break;
				case Browse.SeasonCampaign: list = DataManager.UserPreference.BrowseHistory.SeasonCampaignOPAnim; break;
				case Browse.CampaignTitle: list = DataManager.UserPreference.BrowseHistory.CampaignTitle; break;
				case Browse.CampaignTitleCheck: list = DataManager.UserPreference.BrowseHistory.CampaignTitleCheck; break;
				case Browse.AvatarSecret: list = DataManager.UserPreference.BrowseHistory.AvatarSecret; break;
			}

			return list;
		}

		/// <summary>
		/// 閲覧情報の設定
		/// </summary>
		public static void SetHistoryById(Browse type, List<int> setList)
		{
			// This must mirror GetHistoryById case for case. A Browse value with no case is
			// ignored here, so the list AddHistory builds is not stored for it.
			switch (type)
			{
				case Browse.Girls: DataManager.UserPreference.BrowseHistory.Card = setList; break;
				case Browse.Avatar: DataManager.UserPreference.BrowseHistory.Avatar = setList; break;
				case Browse.AvatarChoice: DataManager.UserPreference.BrowseHistory.AvatarChoice = setList; break;
				case Browse.AvatarPlayMusic: DataManager.UserPreference.BrowseHistory.AvatarPlayMusic = setList; break;
				case Browse.AvatarDressed: DataManager.UserPreference.BrowseHistory.AvatarDressed = setList; break;
				case Browse.Costume: DataManager.UserPreference.BrowseHistory.Costume = setList; break;
				case Browse.CostumeDressed: DataManager.UserPreference.BrowseHistory.CostumeDressed = setList; break;
				case Browse.Character: DataManager.UserPreference.BrowseHistory.Character = setList; break;
				case Browse.Unit: DataManager.UserPreference.BrowseHistory.Unit = setList; break;
				case Browse.StoryView: DataManager.UserPreference.BrowseHistory.StoryView = setList; break;
				case Browse.Story: DataManager.UserPreference.BrowseHistory.Story = setList; break;
				case Browse.Episode: DataManager.UserPreference.BrowseHistory.Episode = setList; break;
				case Browse.Mission: DataManager.UserPreference.BrowseHistory.Mission = setList; break;
				case Browse.News: DataManager.UserPreference.BrowseHistory.News = setList; break;
				case Browse.Rivalschool: DataManager.UserPreference.BrowseHistory.RivalSchool = setList; break;
				case Browse.FirstPopup: DataManager.UserPreference.BrowseHistory.FirstPopup = setList; break;
				case Browse.AvatarsIntroductionAnimation: DataManager.UserPreference.BrowseHistory.FirstAvatarReleaseLevel = setList; break;
				case Browse.CenterGirl: DataManager.UserPreference.BrowseHistory.CenterGirl = setList; break;
				case Browse.EventStory: DataManager.UserPreference.BrowseHistory.EventStory = setList; break;
				case Browse.AvatarTalk: DataManager.UserPreference.BrowseHistory.AvatarTalk = setList; break;
				case Browse.Prologue: DataManager.UserPreference.BrowseHistory.Prologue = setList; break;
				case Browse.EventHowToPlayNew: DataManager.UserPreference.BrowseHistory.EventHowToPlayNew = setList; break;
				case Browse.SeasonCampaign: DataManager.UserPreference.BrowseHistory.SeasonCampaignOPAnim = setList; break;
				case Browse.CampaignTitle: DataManager.UserPreference.BrowseHistory.CampaignTitle = setList; break;
				case Browse.CampaignTitleCheck: DataManager.UserPreference.BrowseHistory.CampaignTitleCheck = setList; break;
				case Browse.AvatarSecret: DataManager.UserPreference.BrowseHistory.AvatarSecret = setList; break;
			}
		}

		/// <summary>
		/// センターガールの更新フラグの気を見て閲覧フラグを直接書き換えて整合性を取る
		/// </summary>
		public static void FixCenterGirlFlag()
		{
			// 逆順を見る
			for (int i = DataManager.UserPreference.BrowseHistory.CenterGirl.Count - 1; i >= 0; i--)
			{
				// Walking from the end lets Remove shrink the list without shifting the entries
				// still to be visited.
				int avatarId = DataManager.UserPreference.BrowseHistory.CenterGirl[i];
				MasterAvatarChoices masterAvatarChoices = DataManager.MasterData.MasterAvatarChoices.Find(obj => obj.Avatar_id == avatarId);
				// An id with no master row is logged and kept in the history.
				if (masterAvatarChoices == null) { Debug.Log.Error("masterAvatarChoices is not find..."); continue; }
				// The entry stays once the player's level reaches Player_level. For example, at
				// level 10 an avatar needing level 12 is removed, so it counts as new again after
				// it unlocks.
				if (DataManager.PlayerData.PlayerInfo.Level >= masterAvatarChoices.Player_level) continue;
				// The list is changed in place and nothing is saved here, so the change lasts only
				// if a later UserPreferenceUtility.Save runs.
				DataManager.UserPreference.BrowseHistory.CenterGirl.Remove(avatarId);
			}
		}

		/// <summary>
		/// カードの未所持判定履歴
		/// </summary>
		[System.Obsolete("代わりに 'IsNew()' を使用してください")]
		public static bool IsCardNew(int checkNumber)
		{
			// True when the id occurs zero times. This gives the same answer as
			// checkNumber.IsNew(Browse.Girls).
			int count = DataManager.UserPreference.BrowseHistory.Card.Where(target => target == checkNumber).Count();
			if (count <= 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// カードの未取得判定履歴追加
		/// </summary>
		[System.Obsolete("代わりに 'AddHistory()' を使用してください")]
		public static void AddCardHistory(int checkNumber)
		{
			DataManager.UserPreference.BrowseHistory.Card.Add(checkNumber);
			// Adding first and then running Distinct means an id that is already present is not
			// stored twice. The deduplicated copy then replaces the Card list.
			List<int> tmpList = DataManager.UserPreference.BrowseHistory.Card.Distinct().ToList();
			DataManager.UserPreference.BrowseHistory.Card = tmpList;

			UserPreferenceUtility.Save(DataManager.UserPreference);
		}

		/// <summary>
		/// 履歴の有無を判定し、履歴がない場合はtrueで返す
		/// </summary>
		public static bool IsNew(this int checkNumber, Browse type)
		{
			List<int> list = GetHistoryById(type);
			// For example, with history [3, 5] an id of 5 matches once and returns false, while 4
			// matches nothing and returns true.
			int count = list.Where(target => target == checkNumber).Count();
			if (count <= 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 履歴の追加
		/// </summary>
		public static void AddHistory(this int checkNumber, Browse type)
		{
			List<int> list = GetHistoryById(type);

			// This changes the list returned by GetHistoryById before the deduplicated copy is
			// stored.
			list.Add(checkNumber);

			// For example, [3, 5] plus 5 becomes [3, 5, 5], which Distinct reduces to [3, 5].
			// Adding 7 gives [3, 5, 7].
			SetHistoryById(type, list.Distinct().Select(d => d).ToList());

			// Each call writes the whole UserPreference, so adding a batch through the list
			// overload saves once instead of once per id.
			UserPreferenceUtility.Save(DataManager.UserPreference);
		}


		/// <summary>
		/// 複数id追加用
		/// </summary>
		public static void AddHistory(List<int> newCardIdList, Browse type)
		{
			List<int> list = GetHistoryById(type);

			// Duplicates inside newCardIdList are also removed by the Distinct below.
			list.AddRange(newCardIdList);

			SetHistoryById(type, list.Distinct().Select(d => d).ToList());
			UserPreferenceUtility.Save(DataManager.UserPreference);
		}


		/// <summary>
		/// バッジ判定
		/// </summary>
		public static int IsShowBadge(BadgeCategory badgeCategory)
		{
			// Returns a count rather than a flag. Sale and any category without a case return 0.
			switch (badgeCategory)
			{
				//音楽
				case BadgeCategory.PlayMusic:
					var playMusicNormalList = from stageList in DataManager.PlayerData.StageList where stageList.StageInfo.PlayCount == 0 select stageList;
					var playMusicSpecialList = from stageList in DataManager.PlayerData.SpecialStageList where stageList.StageInfo.PlayCount == 0 select stageList;

					// For example, two unplayed normal stages and one unplayed special stage give
					// 3.
					return playMusicNormalList.Count() + playMusicSpecialList.Count();


				//フリーガチャ
				case BadgeCategory.FreeGacha:
					// The stored player value is returned as it is, with no history check.
					return DataManager.PlayerData.FreeGacha;
				//センターガール招待
				case BadgeCategory.CenterGirlInvite:

					// レベルで見れるものを取る
					IEnumerable<MasterAvatarChoices> avatarChoicesEnumerator = from avatarList in DataManager.MasterData.MasterAvatarChoices where DataManager.PlayerData.PlayerInfo.Level >= avatarList.Player_level select avatarList;

					// This counts choices unlocked by the player's level whose avatar id is not
					// yet in the CenterGirl history. FixCenterGirlFlag keeps that history
					// consistent with the same level rule.
					var centerGirl = new List<MasterAvatarChoices>();
					foreach (var item in avatarChoicesEnumerator)
					{
						//　未閲覧ならリストに格納
						if (IsNew(item.Avatar_id, Browse.CenterGirl))
						{
							centerGirl.Add(item);
						}
					}

					return centerGirl.Count();
				// エピソード
				case BadgeCategory.Episode:
					int episodeCount = 0;
                    foreach (var avatar in DataManager.PlayerData.AvatarList)
					{
						// This counts the episodes unlocked by each owned avatar's level that are not
						// read yet, as the episode list marks them new.
						IEnumerable<MasterEpisode> episodes = from episodeList in DataManager.MasterData.MasterEpisode where episodeList.Avatar_id == avatar.AvatarInfo.AvatarId && episodeList.Avatar_level <= avatar.AvatarInfo.Level && FindData.DidCheckEpisode(episodeList.Episode_id) != StoryReadState.Checked select episodeList;
						// For example, an avatar at level 3 with episodes at levels 1, 3 and 5,
						// where the level 1 episode is Checked, adds 1.
						episodeCount += episodes.Count();
					}
					return episodeCount;
				//取得済みキャラチェック
				case BadgeCategory.NotMetGirls:
					// Counts owned avatars whose id is not yet in the Avatar history.
					var notMetAvatarList = from avatarList in DataManager.PlayerData.AvatarList where IsNew(avatarList.AvatarInfo.AvatarId, Browse.Avatar) select avatarList;
					return notMetAvatarList.Count();
				//カードストーリー
				case BadgeCategory.StoryView:
					// The same StoryList is checked against two separate histories, StoryView here
					// and Story below, so a story can count in one badge and not the other.
					var newStoryViewList = from storyViewList in DataManager.PlayerData.StoryList where IsNew(storyViewList.MasterStory.Story_id, Browse.StoryView) select storyViewList;
					return newStoryViewList.Count();
				//キャラストーリー
				case BadgeCategory.Story:
					var newStoryList = from storyList in DataManager.PlayerData.StoryList where IsNew(storyList.MasterStory.Story_id, Browse.Story) select storyList;
					return newStoryList.Count();
				//ライバル校
				case BadgeCategory.Rival:
					// Rival counts reward rows, not stories. Every MasterStoryReward row of a
					// level-unlocked story is collected, and each row whose Story_id is new in
					// Rivalschool counts once. A story with three reward rows therefore adds 3
					// while it is unseen.
					var masterStoryList = from masterStory in DataManager.MasterData.MasterStory where DataManager.PlayerData.PlayerInfo.Level >= masterStory.Player_level select masterStory;

					var masterStoryCountList = new List<MasterStoryReward>();
					foreach (var playerStory in masterStoryList)
					{
						var playerMasterStoryList = from playerMasterStoryReward in DataManager.MasterData.MasterStoryReward where playerStory.Story_id == playerMasterStoryReward.Story_id select playerMasterStoryReward;

						foreach (var item in playerMasterStoryList)
						{
							masterStoryCountList.Add(item);
						}
					}

					int masterStoryRewardCount = 0;
					foreach (var item in masterStoryCountList)
					{
						if (IsNew(item.Story_id, Browse.Rivalschool))
						{
							masterStoryRewardCount++;
						}
					}
					return masterStoryRewardCount;
				// ユニット
				case BadgeCategory.Unit:
					var masterStoryListUnit = from masterStory in DataManager.MasterData.MasterStory where DataManager.PlayerData.PlayerInfo.Level >= masterStory.Player_level select masterStory;

					var masterStoryCountListUnit = new List<MasterStoryReward>();
					foreach (var playerStory in masterStoryListUnit)
					{
						// This works like Rival, but only reward rows with Type 22 are kept, and
						// they are checked against the Unit history. For example, a story with two
						// such rows adds 2.
						var playerMasterStoryListUnit = from playerMasterStoryReward in DataManager.MasterData.MasterStoryReward where playerStory.Story_id == playerMasterStoryReward.Story_id && playerMasterStoryReward.Type == 22 select playerMasterStoryReward;

						foreach (var item in playerMasterStoryListUnit)
						{
							masterStoryCountListUnit.Add(item);
						}
					}

					int masterStoryRewardCountUnit = 0;
					foreach (var item in masterStoryCountListUnit)
					{
						if (IsNew(item.Story_id, Browse.Unit))
						{
							masterStoryRewardCountUnit++;
						}
					}

					return masterStoryRewardCountUnit;
				//セール
				case BadgeCategory.Sale:
					// Sale always reports 0.
					return 0;

				//フレンド申請が新着
				case BadgeCategory.FriendNew:
					// The three friend counts are read directly from
					// DataManager.ResponseHomeGethomeinfo, with no browse history involved.
					return DataManager.ResponseHomeGethomeinfo.NewFriendCount;
				//フレンド申請が未承認
				case BadgeCategory.FriendUnapprove:
					return DataManager.ResponseHomeGethomeinfo.NewFriendApplyCount;

				//フレンドメッセージ
				case BadgeCategory.FriendMessage:
					return DataManager.ResponseHomeGethomeinfo.NewMessageCount;

				// ギフト
				case BadgeCategory.Gift:
					// The gift count is taken directly from PlayerInfo.
					return DataManager.PlayerData.PlayerInfo.GiftCount;

				// ミッション達成
				case BadgeCategory.MissionComplete:
					// Counts missions whose status equals the integer for Clear and that pass
					// MissionUtility.IsMissionOpenTime.
					var missionCompleteList = from missionList in MissionUtility.GetPlayerMissionList() where missionList.MissionInfo.Status == MissionStatusTypeConverter.ConvertIntFromMissionStatusType(MissionStatusType.Clear) && MissionUtility.IsMissionOpenTime(missionList) select missionList;
					return missionCompleteList.Count();

				// ミッション開放
				case BadgeCategory.MissionOpen:
					// A mission counts only when IsNewMission holds, its status is not the Hide
					// value and it is within its open time.
					var MissionNewList = from missionList in MissionUtility.GetPlayerMissionList() where MissionUtility.IsNewMission(missionList) && missionList.MissionInfo.Status != MissionStatusTypeConverter.ConvertIntFromMissionStatusType(MissionStatusType.Hide) && MissionUtility.IsMissionOpenTime(missionList) select missionList;
					return MissionNewList.Count();

			
				// Any category without a case here reports 0.
				default:
					return 0;
			}
		}
	}
}
