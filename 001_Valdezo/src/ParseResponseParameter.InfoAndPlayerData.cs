using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Valdezo.Utility;
using Valdezo.Utility.MusicVideo;
using Valdezo.Data;
using Valdezo.Scene.EventScene;

/// <summary>
/// response parameter 処理: the Info block of an API answer and what the game keeps from its
/// Response* object.
/// </summary>
public partial class ParseResponseParameter {

	/// <summary>
	/// Reads the answer's Info block into DataManager.Info and the game clock. Returns true when the
	/// caller may go on: no error, or a code of specialErrorLevel, which the caller reads from
	/// DataManager.Info itself. Any other code is shown through NetworkException; retry resends
	/// the request where the dialog offers it.
	/// </summary>
	public bool CheckInfo (Dictionary<object, object> info, EventDelegate retry) {
		if (info == null) {
			NetworkException.Dialog (null, retry, false);
			return false;
		}
		DataManager.Info = new Info (info);
		// GameTime stays 0 until the boot connection (ApiManager.ConnectionOnBoot) has run, as the title reads it.
		if (DataManager.Info.Time > 0 && DataManager.GameTime != 0) {
			DataManager.GameTime = DataManager.Info.Time;
		}
		if (DataManager.Info.Status == 0 && DataManager.Info.Code == 0) {
			return true;
		}
		if (specialErrorLevel.Contains (DataManager.Info.Code)) {
			return true;
		}
		if (errorLevelAlert.Contains (DataManager.Info.Code)) {
			NetworkException.Alert (DataManager.Info);
		} else {
			NetworkException.Dialog (DataManager.Info, retry, false);
		}
		return false;
	}

	/// <summary>
	/// Copies into PlayerData what a response carries of the player's own state, by the names the
	/// Response* classes share: whole lists replace the held ones, Add* lists and single changed
	/// entries are merged in, Deleted* ids are removed.
	/// </summary>
	public void Apply (object response) {
		var player = DataManager.PlayerData;

		var playerInfo = get<PlayerInfo> (response, "PlayerInfo");
		if (playerInfo != null) {
			player.PlayerInfo = playerInfo;
		}
		var stoneInfo = get<StoneInfo> (response, "StoneInfo");
		if (stoneInfo != null) {
			player.StoneInfo = stoneInfo;
		}
		// The gal left after a paid level-up or upgrade (the GalCount of ResponseAvatarLevelup, ResponseCardEvolve...).
		var galCount = get<object> (response, "GalCount");
		if (galCount != null && playerInfo == null) {
			player.PlayerInfo.GalCount = (int)galCount;
		}
		// The LP left once a live's or an event song's LP is taken (stage/entry's PlayerLp, the event draws' ValdezoEventPlayerLp).
		var lp = get<PlayerLp> (response, "PlayerLp") ?? get<PlayerLp> (response, "ValdezoEventPlayerLp");
		if (lp != null && playerInfo == null) {
			player.PlayerInfo.Lp = lp.Lp;
		}

		// The decks first: the cards and costumes made below are marked in use by the units held (UseDeck).
		var deckList = get<List<DeckInfo>> (response, "DeckList");
		if (deckList != null) {
			player.DeckList = MasterDataUtility.GetDeckList (deckList);
		}
		// A unit cleared (deck/delete): the deck of that index keeps its places, emptied of girls and costumes.
		var clearedDeck = response as ResponseDeckDelete;
		if (clearedDeck != null) {
			foreach (var deck in player.DeckList.Where (d => d.DeckInfo.DeckIndex == clearedDeck.DeckIndex)) {
				deck.DeckInfo.PlayerCardIdList = deck.DeckInfo.PlayerCardIdList.Select (id => string.Empty).ToList ();
				deck.DeckInfo.HeadPlayerCostumeId = deck.DeckInfo.BodyPlayerCostumeId = deck.DeckInfo.FootPlayerCostumeId = string.Empty;
			}
		}

		// カード
		var cardList = get<List<CardInfo>> (response, "CardList");
		if (cardList != null && (response is ResponseCardList || response is ResponseHomeLogin)) {
			player.CardList = MasterDataUtility.GetCardList (cardList);
			cardList = null;
		}
		var cards = player.CardList;
		// Any other response's CardList holds changed cards only.
		merge (cards, get<List<CardInfo>> (response, "AddCardList") ?? cardList, MasterDataUtility.GetCard, c => c.CardInfo.PlayerCardId, c => c.PlayerCardId);
		var card = get<CardInfo> (response, "PlayerCardInfo");
		if (card != null) {
			merge (cards, new List<CardInfo> { card }, MasterDataUtility.GetCard, c => c.CardInfo.PlayerCardId, c => c.PlayerCardId);
		}
		var deletedCards = get<List<string>> (response, "DeletedPlayerCardList") ?? new List<string> ();
		var deletedCard = get<string> (response, "DeletedPlayerCardId");
		if (!string.IsNullOrEmpty (deletedCard)) {
			deletedCards.Add (deletedCard);
		}
		cards.RemoveAll (c => deletedCards.Contains (c.CardInfo.PlayerCardId));
		var protectedCard = response as ResponseCardProtect;
		if (protectedCard != null) {
			cards.Where (c => c.CardInfo.PlayerCardId == protectedCard.PlayerCardId).ToList ().ForEach (c => c.CardInfo.ProtectFlg = protectedCard.ProtectFlg);
		}
		player.CardList = cards;

		// コスチューム
		var costumeList = get<List<CostumeInfo>> (response, "CostumeList");
		if (costumeList != null) {
			player.CostumeList = MasterDataUtility.GetCostumeList (costumeList);
		}
		var costumes = player.CostumeList;
		merge (costumes, get<List<CostumeInfo>> (response, "AddCostumeList"), MasterDataUtility.GetCostume, c => c.CostumeInfo.PlayerCostumeId, c => c.PlayerCostumeId, true);
		var costume = get<CostumeInfo> (response, "PlayerCostumeInfo");
		if (costume != null) {
			merge (costumes, new List<CostumeInfo> { costume }, MasterDataUtility.GetCostume, c => c.CostumeInfo.PlayerCostumeId, c => c.PlayerCostumeId, true);
		}
		var deletedCostumes = get<List<string>> (response, "DeletedPlayerCostumeList") ?? new List<string> ();
		costumes.RemoveAll (c => deletedCostumes.Contains (c.CostumeInfo.PlayerCostumeId));
		var protectedCostume = response as ResponseCostumeProtect;
		if (protectedCostume != null) {
			costumes.Where (c => c.CostumeInfo.PlayerCostumeId == protectedCostume.PlayerCostumeId).ToList ().ForEach (c => c.CostumeInfo.ProtectFlg = protectedCostume.ProtectFlg);
		}
		player.CostumeList = costumes;

		// アバター
		var avatarList = get<List<AvatarInfo>> (response, "AvatarList");
		if (avatarList != null) {
			player.AvatarList = MasterDataUtility.GetAvatarList (avatarList);
		}
		var avatars = player.AvatarList;
		merge (avatars, get<List<AvatarInfo>> (response, "AddAvatarList"), MasterDataUtility.GetAvatar, a => a.AvatarInfo.PlayerAvatarId, a => a.PlayerAvatarId);
		var avatar = get<AvatarInfo> (response, "AvatarInfo");
		if (avatar != null) {
			merge (avatars, new List<AvatarInfo> { avatar }, MasterDataUtility.GetAvatar, a => a.AvatarInfo.PlayerAvatarId, a => a.PlayerAvatarId);
		}
		player.AvatarList = avatars;

		var avatarMaterials = get<List<AvatarLevelupMaterialInfo>> (response, "AvatarLevelupMaterialList") ?? get<List<AvatarLevelupMaterialInfo>> (response, "UpdateAvatarLevelupMaterialList");
		if (avatarMaterials != null) {
			player.AvatarLevelupMaterialList = MasterDataUtility.GetAvatarLevelupMaterialList (avatarMaterials);
		}
		var costumeMaterials = get<List<CostumeLimitMaterialInfo>> (response, "CostumeLimitMaterialList") ?? get<List<CostumeLimitMaterialInfo>> (response, "UpdateCostumeLimitMaterialList");
		if (costumeMaterials != null) {
			player.CostumeLimitMaterialList = MasterDataUtility.GetCostumeLimitMaterialList (costumeMaterials);
		}
		var evolveItems = get<List<CardEvolveItemInfo>> (response, "CardEvolveItemList");
		if (evolveItems != null) {
			var held = player.CardEvolveItemList;
			UpdateCardEvolveItemList (held, evolveItems);
			player.CardEvolveItemList = held;
		}

		// ステージ
		var stageList = get<List<StageInfo>> (response, "StageList");
		if (stageList != null) {
			player.StageList = MasterDataUtility.GetStageList (stageList);
			player.MusicVideoInfo.ReleaseInfoList = MusicVideoUtility.CreateMusicVideoReleaseInfoList (DataManager.MasterData.MasterMusic, stageList);
		}
		var addStages = get<List<StageInfo>> (response, "AddStageList");
		if (addStages != null && addStages.Count > 0) {
			var added = MasterDataUtility.GetStageList (addStages);
			LocalSaveLastReleaseMusicInfo (added);
			var stages = player.StageList;
			stages.AddRange (added);
			player.StageList = stages;
			MusicVideoUtility.RegistMvReleaseListFromAddStageList (player.MusicVideoInfo.ReleaseInfoList, addStages);
		}
		// The cleared stage's music video: a first clear on hard or expert releases it.
		var close = response as ResponseStageClose;
		if (close != null && close.MusicVideoList != null) {
			MusicVideoUtility.UpdateMusicVideoReleaseInfoList (player.MusicVideoInfo.ReleaseInfoList, close.MusicVideoList, (Difficulty)close.Difficulty);
		}
		// The played stage as the close leaves it (its clear count and bests) takes the place of the player's entry.
		var played = close != null && close.StageInfo != null ? player.StageList.Find (s => s.StageInfo.MusicId == close.StageInfo.MusicId && s.StageInfo.Difficulty == close.StageInfo.Difficulty) : null;
		if (played != null) {
			played.StageInfo = close.StageInfo;
		}
		// The player's note souls come with a live's close; the soul top and the task song's pop-up read them.
		if (close != null && close.EventSoulDataList != null) {
			player.EventInfo.EventSoul = close.EventSoulDataList.TotalSoulPoint;
		}
		var dailyMusicList = get<List<DailyMusicInfo>> (response, "DailyMusicList");
		var dailySets = get<List<DailyMusicSet>> (response, "DailyMusicSetList");
		if (dailyMusicList == null && dailySets != null && dailySets.Count > 0) {
			var today = DataManager.Instance.GetGameTime ();
			var set = dailySets.FirstOrDefault (s => s.Year == today.Year && s.Month == today.Month && s.Day == today.Day) ?? dailySets [0];
			dailyMusicList = set.DailyMusicList;
		}
		if (dailyMusicList != null) {
			player.DailyStageList = MasterDataUtility.GetDailyMusicList (dailyMusicList);
		}
		var soulMusicList = get<List<ValdezoEventMusicList>> (response, "ValdezoEventMusicList");
		if (soulMusicList != null) {
			player.SoulEventStageList = MasterDataUtility.GetSoulEventMusicList (soulMusicList);
		}

		// ミッション・ストーリー・ボイス
		var missionList = get<List<MissionInfo>> (response, "MissionList");
		if (missionList != null) {
			player.PlayerMissionList = MasterDataUtility.GetMissionList (missionList);
		}
		var missionRewards = get<List<MissionRewardInfo>> (response, "MissionRewardList");
		if (missionRewards != null) {
			missionRewards.ForEach (r => player.PlayerMissionList.Where (m => m.MissionInfo.MissionId == r.MissionId).ToList ().ForEach (m => MissionInfo.OverwriteData (m.MissionInfo, new MissionInfo { Status = r.Status, OpenTime = r.OpenTime, LimitedEndTime = r.LimitedEndTime })));
		}
		var storyList = get<List<StoryInfo>> (response, "StoryList");
		if (storyList != null) {
			player.StoryList = MasterDataUtility.GetStoryList (storyList);
		}
		var episodeList = get<List<AvatarEpisodeInfo>> (response, "AvatarEpisodeList");
		if (episodeList != null) {
			player.PlayerEpisodeList = MasterDataUtility.GetEpisodeList (episodeList);
		}
		var addEpisodes = get<List<AvatarEpisodeInfo>> (response, "AddAvatarEpisodeList");
		if (addEpisodes != null) {
			var episodes = player.PlayerEpisodeList;
			episodes.AddRange (MasterDataUtility.GetEpisodeList (addEpisodes));
			player.PlayerEpisodeList = episodes;
		}
		var voiceList = get<List<AvatarVoiceInfo>> (response, "AvatarVoiceList");
		if (voiceList != null) {
			player.AvatarVoiceList = MasterDataUtility.GetAvatarVoiceList (voiceList);
		}

		var loginBonusList = get<List<LoginBonusInfo>> (response, "LoginBonusList");
		if (loginBonusList != null) {
			player.LoginBonusList = loginBonusList;
		}
		var ticketInfoList = get<List<TicketInfo>> (response, "TicketInfoList");
		if (ticketInfoList != null) {
			player.GachaTicketInfoList = ticketInfoList;
		}

		// ホーム・プロフィール
		var homeLogin = response as ResponseHomeLogin;
		if (homeLogin != null) {
			player.TotalMusciScore = homeLogin.TotalMusicScore;
		}
		var home = response as ResponseHomeGethomeinfo;
		if (home != null) {
			player.FreeGacha = home.FreeGachaUsed;
			player.NeedReLoginForSpecialMusic = home.NeedReLogin;
			player.ReviewPopupStatus = home.ReviewPopupStatus;
		}
		var profile = response as ResponseProfileGet;
		if (profile != null) {
			player.LastName = profile.LastName;
			player.FirstName = profile.FirstName;
			player.NickName = profile.NickName;
			player.Comment = profile.Comment;
			player.PlayerAvatarId = profile.PlayerAvatarId;
			player.AvatarId = profile.AvatarId;
			player.ClearCountEasy = profile.ClearCountEasy;
			player.ClearCountNormal = profile.ClearCountNormal;
			player.ClearCountHard = profile.ClearCountHard;
			player.ClearCountExpert = profile.ClearCountExpert;
		}
		var name = response as ResponseProfileSetname;
		if (name != null) {
			player.LastName = name.LastName;
			player.FirstName = name.FirstName;
			player.NickName = name.NickName;
		}
		var comment = response as ResponseProfileSetcomment;
		if (comment != null) {
			player.Comment = comment.Comment;
		}
		// フレンド: the friend list as the message screen lists it
		var friends = response as ResponseFriendList;
		if (friends != null && friends.FriendInfoList != null) {
			player.FriendData = friends.FriendInfoList.ConvertAll (f => new PlayerFriendInfo { FriendInfo = f });
		}
		var lead = response as ResponseHomeSetleadcard;
		if (lead != null) {
			player.PlayerInfo.LeadPlayerCardId = lead.PlayerCardId;
		}
		var favorite = response as ResponseHomeSetfavoriteavatar;
		if (favorite != null) {
			player.PlayerAvatarId = favorite.PlayerAvatarId;
			player.PlayerInfo.FavoritePlayerAvatarId = favorite.PlayerAvatarId;
			player.AvatarList.ForEach (a => a.IsFavorite = a.AvatarInfo.PlayerAvatarId == favorite.PlayerAvatarId);
		}
		var openEvent = response as ResponseEventGetopenevent;
		if (openEvent != null && openEvent.ValdezoEvent != null) {
			InitEventInfoData (openEvent.ValdezoEvent.Type);
		}
		// The ghost event's challenge is the one its song was drawn for (the roulette, the unit select and the results read it);
		// the drawn song is then forced, so the unit select finds a rival for it (SelectUnitDisplay).
		var ghostMusic = response as ResponseEventGhostGeteventmusic;
		if (ghostMusic != null && ghostMusic.ValdezoEventChallengePlayer != null && player.EventInfo is EventGhostInfo) {
			((EventGhostInfo)player.EventInfo).ChallengeId = ghostMusic.ValdezoEventChallengePlayer.ChallengeId;
			player.EventInfo.IsDecided = (int)EventWarmupInfo.IsDecidedType.Force;
		}
		// イベント: the event screens read the event's answers from EventInfo: its id and kind, the
		// player's points, and the top's rewards and rank. An event's art and songs are its own.
		var valdezoEvent = get<ValdezoEvent> (response, "ValdezoEvent");
		if (valdezoEvent != null && valdezoEvent.Id > 0) {
			var info = player.EventInfo;
			info.EventId = valdezoEvent.Id;
			info.EventType = valdezoEvent.Type;
			info.AlterEventId = valdezoEvent.Id;
			info.TotalEventPoint = valdezoEvent.EventTotalPoint;
			info.ValdezoEventRewardAll = get<List<ValdezoEventRewardAll>> (response, "ValdezoEventRewardAll") ?? info.ValdezoEventRewardAll;
			info.ValdezoEventRewardSort = get<List<ValdezoEventRewardSort>> (response, "ValdezoEventRewardSort") ?? info.ValdezoEventRewardSort;
			info.ValdezoEventRewardRanking = get<List<ValdezoEventRewardRanking>> (response, "ValdezoEventRewardRanking") ?? info.ValdezoEventRewardRanking;
			// The open event's soul data brings the note souls the player holds as well.
			var soul = get<ValdezoEventSoul> (response, "ValdezoEventSoul");
			if (soul != null) {
				info.ValdezoEventSoul = soul;
				info.EventSoul = soul.EventSoul;
			}
			var myRank = get<object> (response, "ValdezoEventMyRank");
			if (myRank != null) {
				info.MyRankEventTop = (int)myRank;
			}
		}
	}

	/// <summary>
	/// Adds the player entry built from each new info, or replaces the held entry with the same id; with inPlace the
	/// held entry takes the built entry's fields instead, so a screen that keeps the entry reads the answer.
	/// </summary>
	private static void merge<TPlayer, TInfo> (List<TPlayer> held, List<TInfo> update, Func<TInfo, TPlayer> make, Func<TPlayer, string> heldId, Func<TInfo, string> updateId, bool inPlace = false) {
		if (update == null) {
			return;
		}
		foreach (var info in update) {
			var index = held.FindIndex (p => heldId (p) == updateId (info));
			if (index < 0) {
				held.Add (make (info));
			} else if (inPlace) {
				var made = make (info);
				foreach (var field in typeof (TPlayer).GetFields (BindingFlags.Instance | BindingFlags.NonPublic)) {
					field.SetValue (held [index], field.GetValue (made));
				}
			} else {
				held [index] = make (info);
			}
		}
	}

	/// <summary>
	/// The value of a response property of that name and type, or null.
	/// </summary>
	private static T get<T> (object response, string name) where T : class {
		var property = response.GetType ().GetProperty (name);
		return property == null ? null : property.GetValue (response, null) as T;
	}
}
