/*
 * Provides static lookups over the tables in DataManager.MasterData and the player lists in
 * DataManager.PlayerData, plus builders that assemble card and costume info from several master
 * rows. Single-row lookups scan in table order and return the first match, logging and returning
 * null when the table is missing or nothing matches. List lookups collect every match instead. The
 * builders chain lookups: a card or costume row supplies level, rarity and skill keys, which then
 * select the level, skill and blow-skill rows. The reward-name and event helpers map ids to
 * labels, weighted picks, stamina costs, costumes and sorted tables, rescanning the current data
 * on every call.
 */
using System;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Debug;
using UniLinq;
using UnityEngine;

namespace Valdezo.Utility
{
	/// <summary>
	/// Stateless; every member reads DataManager's current tables on each call, so results change
	/// as soon as those tables are replaced.
	/// </summary>
	public static class FindData
	{
		#region MasterData
		/// <summary>
		/// Scans the music table for the first row whose Music_id equals musicID. Null rows are
		/// skipped, so a table with gaps still works, and when two rows share an id the earlier one
		/// wins. A missing table and a missing id each give null, with a different debug message.
		/// </summary>
		public static MasterMusic GetMasterMusic( int musicID )
		{
			var masterMusics = DataManager.MasterData.MasterMusic;
			if( masterMusics == null ) {
				Log.Debug( "MasterMusicList of DataManager does not exist" );
				return null;
			}

			foreach( var music in masterMusics ) {
				if( music == null )
					continue;

				if( music.Music_id == musicID )
					return music;
			}

			Log.Debug( "MasterMusic of DataManager does not find. music id: " + musicID );
			return null;
		}
		/// <summary>
		/// Same first-match scan over leader skill rows, keyed by Leader_skill_id; a missing table
		/// or an unknown id both give null.
		/// </summary>
		public static MasterLeaderSkill GetMasterLeaderSkill( int LeaderSkillID )
		{
			var masterLeaderSkills = DataManager.MasterData.MasterLeaderSkill;
			if( masterLeaderSkills == null ) {
				Log.Debug( "MasterLeaderSkillList of DataManager does not exist" );
				return null;
			}

			foreach( var leaderSkill in masterLeaderSkills ) {
				if( leaderSkill == null )
					continue;

				if( leaderSkill.Leader_skill_id == LeaderSkillID )
					return leaderSkill;
			}

			Log.Debug( "MasterLeaderSkill of DataManager does not find : " + LeaderSkillID );
			return null;
		}
		/// <summary>
		/// Card master lookup used by both card builders below, which read Level_start, Level_end,
		/// Rarity and the stat fields straight off its result, so ids passed to them must exist
		/// here.
		/// </summary>
		public static MasterCard GetMasterCard( int cardID )
		{
			var masterCards = DataManager.MasterData.MasterCard;
			if( masterCards == null ) {
				Log.Debug( "MasterCardList of DataManager does not exist" );
				return null;
			}

			foreach( var masterCard in masterCards ) {
				if( masterCard == null )
					continue;

				if( masterCard.Card_id == cardID )
					return masterCard;
			}

			Log.Debug( "MasterCard of DataManager does not find" );
			return null;
		}
		/// <summary>
		/// Keyed by the rarity value itself, not by card; rows are compared without a null check,
		/// so the table is expected to hold no null rows. Missing table and missing rarity share
		/// one log line.
		/// </summary>
		public static MasterCardRarity GetMasterCardRarity( int rarity )
		{
			if( DataManager.MasterData.MasterCardRarity != null ) {
				foreach( var cardRarity in DataManager.MasterData.MasterCardRarity ) {
					if( cardRarity.Rarity == rarity ) {
						return cardRarity;
					}
				}
			}

			Log.Debug( "一致するカードレアリティマスターがない。rarity : " + rarity );
			return null;
		}
		/// <summary>
		/// Keyed by the level number (Card_level), not by card; the builders pass a card's
		/// Level_start or Level_end, e.g. Level_end 50 selects the row for level 50.
		/// </summary>
		public static MasterCardLevel GetMasterCardLevel( int level )
		{
			if( DataManager.MasterData.MasterCardLevel != null ) {
				foreach( var cardLevel in DataManager.MasterData.MasterCardLevel ) {
					if( cardLevel != null && cardLevel.Card_level == level ) {
						return cardLevel;
					}
				}
			}

			Log.Debug( "一致するカードレベルマスターがない。 level : " + level );
			return null;
		}
		/// <summary>
		/// Keyed by card id; the first skill row for the card wins. The builders read
		/// Normal_skill_id and Normal_level_max from it to pick the normal skill row.
		/// </summary>
		public static MasterCardSkill GetMasterCardSkill( int cardId )
		{
			if( DataManager.MasterData.MasterCardSkill != null ) {
				foreach( var cardSkill in DataManager.MasterData.MasterCardSkill ) {
					if( cardSkill != null && cardSkill.Card_id == cardId ) {
						return cardSkill;
					}
				}
			}
			Log.Debug( "一致するカードスキルマスターがない。 cardId : " + cardId );
			return null;
		}
		/// <summary>
		/// Composite key: both the skill id and the level must match, so one normal skill has a
		/// separate row per level; id 7 at level 1 and id 7 at level 5 are different rows.
		/// </summary>
		public static MasterNormalSkill GetMasterNormalSkill( int normalSkillId, int skillLevel )
		{
			if( DataManager.MasterData.MasterNormalSkill != null ) {
				foreach( var normalSkill in DataManager.MasterData.MasterNormalSkill ) {
					if( normalSkill.Normal_skill_id == normalSkillId && normalSkill.Skill_level == skillLevel ) {
						return normalSkill;
					}
				}
			}
			Log.Debug( "一致するカード通常スキルマスターがない。normalSkillID : " + normalSkillId + " skillLevel : " + skillLevel );
			return null;
		}

		/// <summary>
		/// First costume row with the given Costume_id; the costume builder and the MasterCostume
		/// overload of GetMasterBlowSkill depend on it.
		/// </summary>
		public static MasterCostume GetMasterCostume( int costumeId )
		{
			if( DataManager.MasterData.MasterCostume != null ) {
				foreach( var costume in DataManager.MasterData.MasterCostume ) {
					if( costume.Costume_id == costumeId ) {
						return costume;
					}
				}
			}
			Log.Debug( "一致する衣装マスターがない。costumeId : " + costumeId );
			return null;
		}

		/// <summary>
		/// Keyed by the rarity value, first match wins; rows are compared without a null check.
		/// </summary>
		public static MasterCostumeRarity GetMasterCostumeRarity( int rarity )
		{
			if( DataManager.MasterData.MasterCostumeRarity != null ) {
				foreach( var costumeRarity in DataManager.MasterData.MasterCostumeRarity ) {
					if( costumeRarity.Rarity == rarity ) {
						return costumeRarity;
					}
				}
			}
			Log.Debug( "一致する衣装レアリティマスターがない。rarity : " + rarity );
			return null;
		}

		/// <summary>
		/// Costume level table keyed by the level number itself, mirroring the card level lookup;
		/// null rows are skipped.
		/// </summary>
		public static MasterCostumeLevel GetMasterCostumeLevel( int level )
		{
			if( DataManager.MasterData.MasterCostumeLevel != null ) {
				foreach( var costumeLevel in DataManager.MasterData.MasterCostumeLevel ) {
					if( costumeLevel != null && costumeLevel.Costume_level == level ) {
						return costumeLevel;
					}
				}
			}
			Log.Debug( "一致する衣装レベルマスターがない。 level : " + level );
			return null;
		}

		/// <summary>
		/// Keyed by costume id; the returned row supplies Blow_skill_id and Blow_level_max to the
		/// blow-skill lookups and the costume builder.
		/// </summary>
		public static MasterCostumeSkill GetMasterCostumeSkill( int costumeId )
		{
			if( DataManager.MasterData.MasterCostumeSkill != null ) {
				foreach( var costumeSkill in DataManager.MasterData.MasterCostumeSkill ) {
					if( costumeSkill.Costume_id == costumeId ) {
						return costumeSkill;
					}
				}
			}
			Log.Debug( "一致する衣装スキルマスターがない。costumeId : " + costumeId );
			return null;
		}

		/// <summary>
		/// Composite key of blow skill id and level, one row per level of a skill; both must match
		/// exactly.
		/// </summary>
		public static MasterBlowSkill GetMasterBlowSkill( int blowSkillId, int blowLevel )
		{
			if( DataManager.MasterData.MasterBlowSkill != null ) {
				foreach( var blowSkill in DataManager.MasterData.MasterBlowSkill ) {
					if( blowSkill.Blow_skill_id == blowSkillId && blowSkill.Skill_level == blowLevel ) {
						return blowSkill;
					}
				}
			}
			Log.Debug( "一致する必殺技スキルマスターがない。blowSkillId : " + blowSkillId + " blowLevel : " + blowLevel );
			return null;
		}

		/// <summary>
		/// Two-step resolution: costume row to costume skill row by Costume_id, then that row's
		/// Blow_skill_id plus the given level to the blow skill row. A null costume or missing
		/// skill row reaches the log here; a missing blow skill row is logged by the inner overload
		/// instead.
		/// </summary>
		public static MasterBlowSkill GetMasterBlowSkill( MasterCostume data, int blowLevel )
		{
			if( data != null ) {
				var masterCostumeSkill = FindData.GetMasterCostumeSkill( data.Costume_id );
				if( masterCostumeSkill != null ) {
					return FindData.GetMasterBlowSkill( masterCostumeSkill.Blow_skill_id, blowLevel );
				}
			}
			Log.Debug( "一致する必殺技スキルマスターがない。MasterCostume : " + data + " blowLevel : " + blowLevel );
			return null;
		}

		/// <summary>
		/// Picks the rows for the next limit step: Limit_level must equal limitLevel + 1, so
		/// passing 0 returns the rows with Limit_level 1. The query is enumerated into a new list
		/// on each call, so the result is empty rather than null when nothing matches.
		/// </summary>
		public static List<MasterCostumeLimitLevelup> GetMasterCostumeLimitLevelup( int costumeId, int limitLevel )
		{
			var queryResults = from master in DataManager.MasterData.MasterCostumeLimitLevelup where (costumeId == master.Costume_id && (limitLevel + 1) == master.Limit_level) select master;
			var results = new List<MasterCostumeLimitLevelup>();
			foreach( var result in queryResults ) {
				results.Add( result );
			}
			return results;
		}

		/// <summary>
		/// First profile row with the given Music_id; GetRewardName also resolves music stage names
		/// from this table.
		/// </summary>
		public static MasterMusicProfile GetMasterMusicProfile( int musicId )
		{
			if( DataManager.MasterData.MasterMusicProfile != null ) {
				foreach( var musicProfile in DataManager.MasterData.MasterMusicProfile ) {
					if( musicProfile.Music_id == musicId ) {
						return musicProfile;
					}
				}
			}
			Log.Debug( "一致する楽曲プロフィールがない。musicId : " + musicId );
			return null;
		}

		/// <summary>
		/// Returns null when the table is missing, otherwise a new list in table order that may be
		/// empty; both cases log, so callers must handle null separately from an empty list.
		/// </summary>
		public static List<MasterMusicForteAvatar> GetMasterMusicForteAvatarList( int musicId )
		{
			List<MasterMusicForteAvatar> results = null;
			if( DataManager.MasterData.MasterMusicForteAvatar != null ) {
				results = new List<MasterMusicForteAvatar>();
				foreach( var avatar in DataManager.MasterData.MasterMusicForteAvatar ) {
					if( avatar.Music_id == musicId ) {
						results.Add( avatar );
					}
				}
			}
			if( results == null || results.Count <= 0 ) {
				Log.Debug( "一致するダウンロードログインボーナスのリストが無いです。musicId : " + musicId );
			}
			return results;
		}

		/// <summary>
		/// Composite key: a stage is one music at one difficulty, so both values must match the
		/// same row.
		/// </summary>
		public static MasterStage GetMasterStage( int musicId, int difficulty )
		{
			if( DataManager.MasterData.MasterStage != null ) {
				foreach( var stage in DataManager.MasterData.MasterStage ) {
					if( stage.Music_id == musicId && stage.Difficulty == difficulty ) {
						return stage;
					}
				}
			}
			Log.Debug( "一致するマスターステージがない。musicId : " + musicId + ", difficulty : " + difficulty );
			return null;
		}

		/// <summary>
		/// First mission row with the given Mission_id, or null with a debug log.
		/// </summary>
		public static MasterMission GetMasterMission( int id )
		{
			if( DataManager.MasterData.MasterMission != null ) {
				foreach( var mission in DataManager.MasterData.MasterMission ) {
					if( mission.Mission_id == id ) {
						return mission;
					}
				}
			}
			Log.Debug( "一致するマスターミッションが無いです。missionId : " + id );
			return null;
		}

		/// <summary>
		/// Same null-versus-empty contract as the other list lookups: null only when the table is
		/// missing. Null rows are skipped and matches keep table order.
		/// </summary>
		public static List<MasterLoginbonusDl> GetMasterLoginbonusDlList( int downloadId )
		{
			List<MasterLoginbonusDl> results = null;
			if( DataManager.MasterData.MasterLoginbonusDl != null ) {
				results = new List<MasterLoginbonusDl>();
				foreach( var download in DataManager.MasterData.MasterLoginbonusDl ) {
					if( download == null ) {
						continue;
					}
					if( download.Download_id == downloadId ) {
						results.Add( download );
					}
				}
			}
			if( results == null || results.Count <= 0 ) {
				Log.Debug( "一致するダウンロードログインボーナスのリストが無いです。downloadId : " + downloadId );
			}
			return results;
		}

		/// <summary>
		/// Collects every anniversary login bonus row for the id, skipping null rows; null only
		/// when the table is missing.
		/// </summary>
		public static List<MasterLoginbonusAnniv> GetMasterLoginbonusAnnivList( int anniversaryId )
		{
			List<MasterLoginbonusAnniv> results = null;
			if( DataManager.MasterData.MasterLoginbonusAnniv != null ) {
				results = new List<MasterLoginbonusAnniv>();
				foreach( var anniv in DataManager.MasterData.MasterLoginbonusAnniv ) {
					if( anniv == null ) {
						continue;
					}
					if( anniv.Anniversary_id == anniversaryId ) {
						results.Add( anniv );
					}
				}
			}
			if( results == null || results.Count <= 0 ) {
				Log.Debug( "一致するリーダー記念ログインボーナスのリストが無いです。anniversaryId : " + anniversaryId );
			}
			return results;
		}

		/// <summary>
		/// Collects every attendance login bonus row for the id, in table order; null only when the
		/// table is missing.
		/// </summary>
		public static List<MasterLoginbonusAttend> GetMasterLoginbonusAttendList( int loginbonusAttendId )
		{
			List<MasterLoginbonusAttend> results = null;
			if( DataManager.MasterData.MasterLoginbonusAttend != null ) {
				results = new List<MasterLoginbonusAttend>();
				foreach( var attend in DataManager.MasterData.MasterLoginbonusAttend ) {
					if( attend == null ) {
						continue;
					}
					if( attend.Loginbonus_attend_id == loginbonusAttendId ) {
						results.Add( attend );
					}
				}
			}
			if( results == null || results.Count <= 0 ) {
				Log.Debug( "一致する出席簿ログインボーナスのリストが無いです。loginbonusAttendId : " + loginbonusAttendId );
			}
			return results;
		}

		/// <summary>
		/// Collects every campaign login bonus row for the id; the matching single manage row comes
		/// from GetMasterLoginbonusCpManage.
		/// </summary>
		public static List<MasterLoginbonusCp> GetMasterLoginbonusCpList( int campaignId )
		{
			List<MasterLoginbonusCp> results = null;
			if( DataManager.MasterData.MasterLoginbonusCp != null ) {
				results = new List<MasterLoginbonusCp>();
				foreach( var cp in DataManager.MasterData.MasterLoginbonusCp ) {
					if( cp == null ) {
						continue;
					}
					if( cp.Campaign_id == campaignId ) {
						results.Add( cp );
					}
				}
			}
			if( results == null || results.Count <= 0 ) {
				Log.Debug( "一致するキャンペーンログインボーナスのリストが無いです。campaignId : " + campaignId );
			}
			return results;
		}

		/// <summary>
		/// One manage row per campaign is expected; the first non-null row with the id is returned.
		/// </summary>
		public static MasterLoginbonusCpManage GetMasterLoginbonusCpManage( int campaignId )
		{
			if( DataManager.MasterData.MasterLoginbonusCpManage != null ) {
				foreach( var manage in DataManager.MasterData.MasterLoginbonusCpManage ) {
					if( manage == null ) {
						continue;
					}
					if( manage.Campaign_id == campaignId ) {
						return manage;
					}
				}
			}
			Log.Debug( "一致するキャンペーンログインボーナスマネージャーが無いです。campaignId : " + campaignId );
			return null;
		}

		/// <summary>
		/// First non-null avatar row with the given Avatar_id, or null with a debug log.
		/// </summary>
		public static MasterAvatar GetMasterAvatar( int avatarId )
		{
			if( DataManager.MasterData.MasterAvatar != null ) {
				foreach( var avatar in DataManager.MasterData.MasterAvatar ) {
					if( avatar == null ) {
						continue;
					}
					if( avatar.Avatar_id == avatarId ) {
						return avatar;
					}
				}
			}
			Log.Debug( "一致するマスターアバターが無いです。avatarId : " + avatarId );
			return null;
		}

		/// <summary>
		/// First non-null character row with the given Character_id, or null with a debug log.
		/// </summary>
		public static MasterCharacter GetMasterCharacter( int characterId )
		{
			if( DataManager.MasterData.MasterCharacter != null ) {
				foreach( var character in DataManager.MasterData.MasterCharacter ) {
					if( character == null ) {
						continue;
					}
					if( character.Character_id == characterId ) {
						return character;
					}
				}
			}
			Log.Debug( "一致するマスターキャラクターが無いです。characterId : " + characterId );
			return null;
		}

		/// <summary>
		/// Keyed by the level number; rows are compared without a null check.
		/// </summary>
		public static MasterPlayerLevel GetMasterPlayerLevel( int playerLevel )
		{
			if( DataManager.MasterData.MasterPlayerLevel != null ) {
				foreach( var level in DataManager.MasterData.MasterPlayerLevel ) {
					if( level.Player_level == playerLevel ) {
						return level;
					}
				}
			}
			Log.Debug( "一致するマスタープレイヤーレベルが無いです。playerLevel : " + playerLevel );
			return null;
		}

		/// <summary>
		/// First non-null download manage row whose Download_id matches; pairs with the download
		/// login bonus list above.
		/// </summary>
		public static MasterLoginbonusDlManage GetMasterLoginbonusDlManage( int downloadId )
		{
			if( DataManager.MasterData.MasterLoginbonusDlManage != null ) {
				foreach( var manage in DataManager.MasterData.MasterLoginbonusDlManage ) {
					if( manage == null ) {
						continue;
					}
					if( manage.Download_id == downloadId ) {
						return manage;
					}
				}
			}
			Log.Debug( "一致するマスターDLログインボーナスマネージャーが無いです。downloadId : " + downloadId );
			return null;
		}

		/// <summary>
		/// Keyed by character id rather than attendance id; returns every matching row, or null
		/// when the table is missing.
		/// </summary>
		public static List<MasterLoginbonusAttendChara> GetMasterLoginbonusAttendCharaList( int characterId )
		{
			List<MasterLoginbonusAttendChara> results = null;
			if( DataManager.MasterData.MasterLoginbonusAttendChara != null ) {
				results = new List<MasterLoginbonusAttendChara>();
				foreach( var chara in DataManager.MasterData.MasterLoginbonusAttendChara ) {
					if( chara == null ) {
						continue;
					}
					if( chara.Character_id == characterId ) {
						results.Add( chara );
					}
				}
			}
			if( results == null || results.Count <= 0 ) {
				Log.Debug( "一致するマスター出席簿ログインボーナスキャラが無いです。characterId : " + characterId );
			}
			return results;
		}

		/// <summary>
		/// First non-null attendance manage row for the id.
		/// </summary>
		public static MasterLoginbonusAttendManage GetMasterLoginbonusAttendManage( int loginbonusAttendId )
		{
			if( DataManager.MasterData.MasterLoginbonusAttendManage != null ) {
				foreach( var manage in DataManager.MasterData.MasterLoginbonusAttendManage ) {
					if( manage == null ) {
						continue;
					}
					if( manage.Loginbonus_attend_id == loginbonusAttendId ) {
						return manage;
					}
				}
			}
			Log.Debug( "一致するマスター出席簿ログインボーナスマネージャーが無いです。loginbonusAttendId : " + loginbonusAttendId );
			return null;
		}

		/// <summary>
		/// First non-null anniversary manage row for the id.
		/// </summary>
		public static MasterLoginbonusAnnivManage GetMasterLoginbonusAnnivManage( int anniversaryId )
		{
			if( DataManager.MasterData.MasterLoginbonusAnnivManage != null ) {
				foreach( var manage in DataManager.MasterData.MasterLoginbonusAnnivManage ) {
					if( manage == null ) {
						continue;
					}
					if( manage.Anniversary_id == anniversaryId ) {
						return manage;
					}
				}
			}
			Log.Debug( "一致するマスターリーダー記念ログインボーナスマネージャーが無いです。anniversaryId : " + anniversaryId );
			return null;
		}

		/// <summary>
		/// Keyed by avatar id; the first non-null prologue row for that avatar is returned.
		/// </summary>
		public static MasterEpisodePrologue GetMasterEpisodePrologue( int avatarId )
		{
			if( DataManager.MasterData.MasterEpisodePrologue != null ) {
				foreach( var master in DataManager.MasterData.MasterEpisodePrologue ) {
					if( master == null ) {
						continue;
					}
					if( master.Avatar_id == avatarId ) {
						return master;
					}
				}
			}
			Log.Debug( "No matching MasterEpisodePrologue was found. Please ensure that your specified avatarId: " + avatarId );
			return null;
		}

		/// <summary>
		/// Silent lookup: no logging for a missing table or id, so callers only ever see null.
		/// </summary>
		public static MasterConfig GetMasterConfig( int configId )
		{
			if( DataManager.MasterData.MasterConfig == null ) {
				return null;
			}

			foreach( var master in DataManager.MasterData.MasterConfig ) {
				if( master == null ) {
					continue;
				}

				if( master.Config_id == configId ) {
					return master;
				}
			}

			return null;
		}

		/// <summary>
		/// Silent like GetMasterConfig; the reward-name helper reads the same item table directly.
		/// </summary>
		public static MasterItem GetMasterItem( int itemId )
		{
			if( DataManager.MasterData.MasterItem == null ) {
				return null;
			}

			foreach( var master in DataManager.MasterData.MasterItem ) {
				if( master == null ) {
					continue;
				}

				if( master.Item_id == itemId ) {
					return master;
				}
			}

			return null;
		}

		/// <summary>
		/// カード進展アイテム情報取得
		/// </summary>
		/// <param name="cardEvolveItemId">カード進展アイテムID</param>
		/// <returns>カード進展アイテム情報。見つからない場合はnull</returns>
		public static MasterCardEvolveItem GetMasterCardEvolveItem( int cardEvolveItemId )
		{
			// Log.WithStack receives an extra true argument only in this missing-table case; the
			// not-found case below omits it.
			if( DataManager.MasterData.MasterCardEvolveItem == null ) {
				Log.WithStack( "MasterData.MasterCardEvolveItem is null.", true );
				return null;
			}

			// Index loop over Count; the first non-null row with a matching Card_evolve_item_id is
			// returned.
			for( int i = 0; i < DataManager.MasterData.MasterCardEvolveItem.Count; ++i ) {
				MasterCardEvolveItem masterCardEvolveItem = DataManager.MasterData.MasterCardEvolveItem[i];
				if( masterCardEvolveItem != null && masterCardEvolveItem.Card_evolve_item_id == cardEvolveItemId ) {
					return masterCardEvolveItem;
				}
			}

			Log.WithStack( "data not found (cardEvolveItemId = " + cardEvolveItemId + ")" );
			return null;
		}

		/// <summary>
		/// カード進展アイテム対象条件取得
		/// </summary>
		/// <param name="cardId">カードID</param>
		/// <returns>カード進展アイテム条件情報。見つからない場合はnull</returns>
		public static MasterCardEvolveItemTerms GetMasterCardEvolveItemTerms( int cardId )
		{
			// Keyed by card id, not by evolve item id: the result holds the terms that apply to
			// one card.
			if( DataManager.MasterData.MasterCardEvolveItemTerms == null ) {
				Log.WithStack( "MasterData.MasterCardEvolveItemTerms is null.", true );
				return null;
			}

			for( int i = 0; i < DataManager.MasterData.MasterCardEvolveItemTerms.Count; ++i ) {
				MasterCardEvolveItemTerms masterCardEvolveItem = DataManager.MasterData.MasterCardEvolveItemTerms[i];
				if( masterCardEvolveItem != null && masterCardEvolveItem.Card_id == cardId ) {
					return masterCardEvolveItem;
				}
			}

			Log.WithStack( "data not found (cardId = " + cardId + ")" );
			return null;
		}
		#endregion // MasterData

		#region PlayerData
		/// <summary>
		/// Compares player card ids as strings with ==, which in C# is value equality; each entry
		/// and its CardInfo are read without null checks.
		/// </summary>
		public static PlayerCardInfo GetPlayerCardInfo( string playerCardId )
		{
			if( DataManager.PlayerData.CardList != null ) {
				foreach( var card in DataManager.PlayerData.CardList ) {
					if( card.CardInfo.PlayerCardId == playerCardId ) {
						return card;
					}
				}
			}
			Log.Debug( "一致するユーザーカードがない。playerCardId : " + playerCardId );
			return null;
		}

		/// <summary>
		/// カード進展アイテム所持情報取得
		/// </summary>
		/// <param name="cardEvolveItemId">カード進展アイテムID</param>
		/// <returns>カード進展アイテム所持情報。見つからない場合はnull</returns>
		public static CardEvolveItemInfo GetCardEvolveItemInfo( int cardEvolveItemId )
		{
			// The list reference is read once so the null check and the loop work on the same
			// list.
			var list = DataManager.PlayerData.CardEvolveItemList;
			if( list != null ) {
				for( int i = 0; i < list.Count; ++i ) {
					CardEvolveItemInfo info = list[i];
					if( info != null && info.CardEvolveItemId == cardEvolveItemId ) {
						return info;
					}
				}
			}

			Log.Debug( "一致するユーザー進展アイテムがない。cardEvolveItemId : " + cardEvolveItemId );
			return null;
		}

		public static PlayerCostumeInfo GetPlayerCostumeInfo( string playerCostumeId )
		{
			// A null or empty id returns early with its own message and is never searched for.
			if( string.IsNullOrEmpty( playerCostumeId ) ) {
				Log.Debug( "playerCostumeId is NullOrEmpty. Did you mean School Costume?" );
				return null;
			}
			if( DataManager.PlayerData.CostumeList != null ) {
				foreach( var costume in DataManager.PlayerData.CostumeList ) {
					if( costume.CostumeInfo.PlayerCostumeId == playerCostumeId ) {
						return costume;
					}
				}
			}
			Log.Debug( "一致するユーザー衣装がない。playerCostumeId : " + playerCostumeId );
			return null;
		}

		public static PlayerFriendInfo GetPlayerFriendInfo( string playerCode )
		{
			// Only null is rejected early; an empty string is still compared against every friend.
			if( playerCode == null ) {
				Log.Debug( "playerCode does not exist" );
				return null;
			}
			var playerFriendInfos = DataManager.PlayerData.FriendData;
			if( playerFriendInfos == null ) {
				Log.Debug( "PlayerFriendInfoList of DataManager does not exist" );
				return null;
			}

			// An entry is compared only when the entry, its FriendInfo and its PlayerCode are all
			// non-null; anything less is skipped.
			foreach( var friend in playerFriendInfos ) {
				if( friend == null ) {
					continue;
				}
				if( friend.FriendInfo == null ) {
					continue;
				}
				if( friend.FriendInfo.PlayerCode == null ) {
					continue;
				}
				if( friend.FriendInfo.PlayerCode == playerCode ) {
					return friend;
				}
			}

			Log.Debug( "PlayerFriendInfo of DataManager does not find" );
			return null;
		}

		public static PlayerMissionInfo GetPlayerMissionInfo( int missionId )
		{
			// GetPlayerMissionList is called twice, once for the null check and once for the loop,
			// so both calls must return the same list.
			if( MissionUtility.GetPlayerMissionList() != null ) {
				foreach( var mission in MissionUtility.GetPlayerMissionList() ) {
					if( mission.MissionInfo.MissionId == missionId ) {
						return mission;
					}
				}
			}
			Log.Debug( "一致するミッションがない。missionId : " + missionId );
			return null;
		}

		public static PlayerAvatarInfo GetPlayerAvatarInfo( string playerAvatarId )
		{
			// Scans only when the list exists and the id is non-empty; otherwise control drops
			// straight to the log and null.
			if( DataManager.PlayerData.AvatarList != null && !string.IsNullOrEmpty( playerAvatarId ) ) {
				foreach( var avatar in DataManager.PlayerData.AvatarList ) {
					if( avatar == null ) {
						continue;
					}
					if( avatar.AvatarInfo.PlayerAvatarId == playerAvatarId ) {
						return avatar;
					}
				}
			}
			Log.Debug( "一致するアバターInfoがない。playerAvatarId : " + playerAvatarId );
			return null;
		}

		public static PlayerDeckInfo GetPlayerDeckInfo( string playerDeckId )
		{
			// First deck whose PlayerDeckId equals the string id, or null with a debug log.
			if( DataManager.PlayerData.DeckList != null ) {
				foreach( var deck in DataManager.PlayerData.DeckList ) {
					if( deck.DeckInfo.PlayerDeckId == playerDeckId ) {
						return deck;
					}
				}
			}
			Log.Debug( "一致するデッキ情報がない。playerDeckId : " + playerDeckId );
			return null;
		}

		/// <summary>
		/// Builds an unowned card for cardId: empty PlayerCardId, zero Exp, Friendly and
		/// ProtectFlg, not in a deck and not new. isMax picks Level_end, Stage_lp_end, Attack_end
		/// and skill level Normal_level_max; otherwise the start values and skill level 1. Example:
		/// Level_start 1 and Level_end 50 with isMax true attach the level-50 row and set Level to
		/// 50.
		/// </summary>
		public static PlayerCardInfo CreatePlayerCardInfoByCardId( int cardId, bool isMax = false )
		{
			var playerCardInfo = new PlayerCardInfo();
			CardInfo cardInfo = new CardInfo( null );
			MasterCard masterCard = new MasterCard();
			MasterCardLevel masterCardLevel = new MasterCardLevel();
			MasterCardRarity masterCardRarity = new MasterCardRarity();
			MasterCardSkill masterCardSkill = new MasterCardSkill();
			// These instances are placeholders; every one except masterNormalSkill is replaced by
			// a lookup result below, which may be null.
			MasterNormalSkill masterNormalSkill = new MasterNormalSkill();

			masterCard = FindData.GetMasterCard( cardId );
			if( isMax ) {
				masterCardLevel = FindData.GetMasterCardLevel( masterCard.Level_end );
			} else {
				masterCardLevel = FindData.GetMasterCardLevel( masterCard.Level_start );
			}
			masterCardRarity = FindData.GetMasterCardRarity( masterCard.Rarity );
			masterCardSkill = FindData.GetMasterCardSkill( cardId );

			// Without a skill row, NormalSkillLevel keeps CardInfo's default and MasterNormalSkill
			// stays the empty instance created above, while MasterCardSkill is null.
			if( masterCardSkill != null ) {
				if( isMax ) {
					cardInfo.NormalSkillLevel = masterCardSkill.Normal_level_max;
					masterNormalSkill = FindData.GetMasterNormalSkill( masterCardSkill.Normal_skill_id, masterCardSkill.Normal_level_max );
				} else {
					cardInfo.NormalSkillLevel = 1;
					masterNormalSkill = FindData.GetMasterNormalSkill( masterCardSkill.Normal_skill_id, cardInfo.NormalSkillLevel );
				}
			}
			cardInfo.PlayerCardId = string.Empty;
			cardInfo.CardId = cardId;
			if( isMax ) {
				cardInfo.Level = masterCard.Level_end;
				cardInfo.StageLp = masterCard.Stage_lp_end;
				cardInfo.Attack = masterCard.Attack_end;
			} else {
				cardInfo.Level = masterCard.Level_start;
				cardInfo.StageLp = masterCard.Stage_lp_start;
				cardInfo.Attack = masterCard.Attack_start;
			}
			cardInfo.Exp = 0;
			cardInfo.Friendly = 0;
			cardInfo.ProtectFlg = 0;
			playerCardInfo.CardInfo = cardInfo;
			playerCardInfo.MasterCard = masterCard;
			playerCardInfo.MasterCardLevel = masterCardLevel;
			playerCardInfo.MasterCardRarity = masterCardRarity;
			playerCardInfo.MasterCardSkill = masterCardSkill;
			playerCardInfo.MasterNormalSkill = masterNormalSkill;
			playerCardInfo.UseDeck = false;
			playerCardInfo.IsNew = false;

			return playerCardInfo;
		}

		/// <summary>
		/// Same as the single-flag overload but with separate switches: level and stats, skill
		/// level, and friendliness. Example: isCradLvMax true with isSkillLvMax false gives
		/// end-of-range level and stats with skill level 1.
		/// </summary>
		public static PlayerCardInfo CreatePlayerCardInfoByCardId( int cardId, bool isCradLvMax, bool isSkillLvMax, bool isFriendlyMax )
		{
			var playerCardInfo = new PlayerCardInfo();
			CardInfo cardInfo = new CardInfo( null );
			MasterCard masterCard = new MasterCard();
			MasterCardLevel masterCardLevel = new MasterCardLevel();
			MasterCardRarity masterCardRarity = new MasterCardRarity();
			MasterCardSkill masterCardSkill = new MasterCardSkill();
			MasterNormalSkill masterNormalSkill = new MasterNormalSkill();

			masterCard = FindData.GetMasterCard( cardId );
			if( isCradLvMax ) {
				masterCardLevel = FindData.GetMasterCardLevel( masterCard.Level_end );
			} else {
				masterCardLevel = FindData.GetMasterCardLevel( masterCard.Level_start );
			}
			masterCardRarity = FindData.GetMasterCardRarity( masterCard.Rarity );
			masterCardSkill = FindData.GetMasterCardSkill( cardId );

			if( masterCardSkill != null ) {
				if( isSkillLvMax ) {
					cardInfo.NormalSkillLevel = masterCardSkill.Normal_level_max;
					masterNormalSkill = FindData.GetMasterNormalSkill( masterCardSkill.Normal_skill_id, masterCardSkill.Normal_level_max );
				} else {
					cardInfo.NormalSkillLevel = 1;
					masterNormalSkill = FindData.GetMasterNormalSkill( masterCardSkill.Normal_skill_id, cardInfo.NormalSkillLevel );
				}
			}
			cardInfo.PlayerCardId = string.Empty;
			cardInfo.CardId = cardId;
			if( isCradLvMax ) {
				cardInfo.Level = masterCard.Level_end;
				cardInfo.StageLp = masterCard.Stage_lp_end;
				cardInfo.Attack = masterCard.Attack_end;
			} else {
				cardInfo.Level = masterCard.Level_start;
				cardInfo.StageLp = masterCard.Stage_lp_start;
				cardInfo.Attack = masterCard.Attack_start;
			}
			cardInfo.Exp = 0;
			cardInfo.Friendly = 0;
			// Friendly is reset to 0 first and only raised to the card's Friendly_max when
			// isFriendlyMax is set.
			if( isFriendlyMax ) {
				cardInfo.Friendly = masterCard.Friendly_max;
			}
			cardInfo.ProtectFlg = 0;
			playerCardInfo.CardInfo = cardInfo;
			playerCardInfo.MasterCard = masterCard;
			playerCardInfo.MasterCardLevel = masterCardLevel;
			playerCardInfo.MasterCardRarity = masterCardRarity;
			playerCardInfo.MasterCardSkill = masterCardSkill;
			playerCardInfo.MasterNormalSkill = masterNormalSkill;
			playerCardInfo.UseDeck = false;
			playerCardInfo.IsNew = false;

			return playerCardInfo;
		}

		/// <summary>
		/// Builds an unowned costume. isMax uses Level_max_start for both the level row and Level,
		/// end stats, LimitLevel of Limit_max and Blow_level_max; otherwise Level_start, start
		/// stats, LimitLevel 0 and blow level 1.
		/// </summary>
		public static PlayerCostumeInfo CreatePlayerCostumeInfoByCostumeId( int costumeId, bool isMax = false )
		{
			var playerCostumeInfo = new PlayerCostumeInfo();
			CostumeInfo costumeInfo = new CostumeInfo( null );
			MasterCostume masterCostume = new MasterCostume();
			MasterCostumeLevel masterCostumeLevel = new MasterCostumeLevel();
			List<MasterCostumeLimitLevelup> masterCostumeLimitLevelupList = new List<MasterCostumeLimitLevelup>();
			MasterCostumeSkill masterCostumeSkill = new MasterCostumeSkill();
			MasterBlowSkill masterBlowSkill = new MasterBlowSkill();

			masterCostume = FindData.GetMasterCostume( costumeId );
			if( masterCostume == null ) {
				Log.Error( "[CreatePlayerCostumeInfoByCostumeId Error!!] : Not found MasterCostume (costumeId : " + costumeId + ")" );
			}
			if( isMax ) {
				masterCostumeLevel = FindData.GetMasterCostumeLevel( masterCostume.Level_max_start );
			} else {
				masterCostumeLevel = FindData.GetMasterCostumeLevel( masterCostume.Level_start );
			}
			masterCostumeSkill = FindData.GetMasterCostumeSkill( costumeId );

			if( masterCostumeSkill != null ) {
				if( isMax ) {
					costumeInfo.BlowSkillLevel = masterCostumeSkill.Blow_level_max;
				} else {
					costumeInfo.BlowSkillLevel = 1;
				}

				// Runs after BlowSkillLevel is set so the blow skill row matches the chosen level;
				// without a costume skill row MasterBlowSkill stays the empty instance.
				masterBlowSkill = FindData.GetMasterBlowSkill( masterCostumeSkill.Blow_skill_id, costumeInfo.BlowSkillLevel );
			}
			costumeInfo.PlayerCostumeId = string.Empty;
			costumeInfo.CostumeId = costumeId;
			if( isMax ) {
				costumeInfo.Level = masterCostume.Level_max_start;
				costumeInfo.StageLp = masterCostume.Stage_lp_end;
				costumeInfo.Attack = masterCostume.Attack_end;
				costumeInfo.LimitLevel = masterCostume.Limit_max;
			} else {
				costumeInfo.Level = masterCostume.Level_start;
				costumeInfo.StageLp = masterCostume.Stage_lp_start;
				costumeInfo.Attack = masterCostume.Attack_start;
				costumeInfo.LimitLevel = 0;
			}
			costumeInfo.Exp = 0;
			costumeInfo.ProtectFlg = 0;
			// Must follow the LimitLevel assignment, since it fetches rows for LimitLevel + 1: a
			// new costume gets the Limit_level 1 rows, a max one gets rows for Limit_max + 1,
			// which is empty unless the table holds such rows.
			masterCostumeLimitLevelupList = FindData.GetMasterCostumeLimitLevelup( costumeId, costumeInfo.LimitLevel );
			playerCostumeInfo.CostumeInfo = costumeInfo;
			playerCostumeInfo.MasterCostume = masterCostume;
			playerCostumeInfo.MasterCostumeLevel = masterCostumeLevel;
			playerCostumeInfo.MasterCostumeLimitLevelupList = masterCostumeLimitLevelupList;
			playerCostumeInfo.MasterCostumeSkill = masterCostumeSkill;
			playerCostumeInfo.MasterBlowSkill = masterBlowSkill;
			playerCostumeInfo.UseDeck = false;
			playerCostumeInfo.UseAvatar = false;

			return playerCostumeInfo;
		}

		public static DailyMusicInfo GetDailyMusicInfo( int musicId, int difficulty )
		{
			// First daily stage whose music matches both id and difficulty; no logging, null when
			// absent.
			foreach( var stage in DataManager.PlayerData.DailyStageList ) {
				var music = stage.DailyMusicInfo;
				if( music.MusicId == musicId && music.Difficulty == difficulty ) {
					return music;
				}
			}

			return null;
		}

		// ストーリー or エピソードで同じ処理を行う時は、DidCheckStoryに寄せます。
		public static StoryReadState DidCheckStory( int storyId )
		{
			// Find returns the first story with the id; its numeric Status is cast directly to
			// StoryReadState, and a missing story reads as Unknown.
			var storyInfo = Valdezo.Data.DataManager.PlayerData.StoryList.Find( ( x ) => x.StoryInfo.StoryId == storyId );
			if( storyInfo != null ) {
				return ( StoryReadState )storyInfo.StoryInfo.Status;
			}
			return StoryReadState.Unknown;
		}
		public static StoryReadState DidCheckEpisode( int episodeId )
		{
			// Episode counterpart of DidCheckStory, reading the avatar episode's Status the same
			// way.
			var episodeInfo = DataManager.PlayerData.PlayerEpisodeList.Find( ( x ) => x.AvatarEpisodeInfo.EpisodeId == episodeId );
			if( episodeInfo != null ) {
				return ( StoryReadState )episodeInfo.AvatarEpisodeInfo.Status;
			}
			return StoryReadState.Unknown;
		}


		/// <summary>
		/// GiftItemTypeから報酬名称を取得（件数除く）
		/// </summary>
		public static string GetRewardName( int rewardType, int rewardId )
		{
			// Starts from the generic name for the reward type; a branch below replaces it only
			// when a matching row exists. ForEach never stops early, so the last matching row
			// wins, and types without a branch keep the generic name.
			var rewardName = GiftItemTypeConverter.ConvertNameFromGiftItemType( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( rewardType ) );
			// もし衣装報酬だったら、衣装の名前をここで入れてあげる。
			if( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( rewardType ) == GiftItemType.Costume ) {
				DataManager.MasterData.MasterCostume.ForEach( costume => {
					if( costume.Costume_id == rewardId ) {
						rewardName = costume.Name;
					}
				} );
			} else if( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( rewardType ) == GiftItemType.Card ) {
				// Nested scan: for the matching card, every character with its Character_id builds
				// "CardName CharacterName", or only the character name when the card's Name is
				// empty.
				DataManager.MasterData.MasterCard.ForEach( card => {
					if( card.Card_id == rewardId ) {
						DataManager.MasterData.MasterCharacter.ForEach( character => {
							if( card.Character_id == character.Character_id ) {
								string cardName = string.Empty;
								if( !string.IsNullOrEmpty( card.Name ) ) {
									cardName += card.Name + " ";
								}
								cardName += character.Character_name;
								rewardName = cardName;
							}
						} );
					}
				} );
			} else if( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( rewardType ) == GiftItemType.Avatar ) {
				DataManager.MasterData.MasterAvatar.ForEach( avatar => {
					if( avatar.Avatar_id == rewardId ) {
						rewardName = avatar.Name;
					}
				} );
			} else if( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( rewardType ) == GiftItemType.MusicStage ) {
				DataManager.MasterData.MasterMusicProfile.ForEach( musicProfile => {
					if( musicProfile.Music_id == rewardId ) {
						rewardName = musicProfile.Name;
					}
				} );
			} else if( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( rewardType ) == GiftItemType.Story ) {
				DataManager.MasterData.MasterStory.ForEach( story => {
					if( story.Story_id == rewardId ) {
						rewardName = story.Story_name;
					}
				} );
			} else if( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( rewardType ) == GiftItemType.Episode ) {
				// Episode and StoryUnit rewards both resolve through the episode table's
				// Story_name.
				DataManager.MasterData.MasterEpisode.ForEach( episode => {
					if( episode.Episode_id == rewardId ) {
						rewardName = episode.Story_name;
					}
				} );
			} else if( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( rewardType ) == GiftItemType.StoryUnit ) {
				DataManager.MasterData.MasterEpisode.ForEach( episode => {
					if( episode.Episode_id == rewardId ) {
						rewardName = episode.Story_name;
					}
				} );
			} else if( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( rewardType ) == GiftItemType.GoodFriendRelation ) {
				DataManager.MasterData.MasterStoryFriendConnection.ForEach( connection => {
					if( connection.Story_friend_connection_id == rewardId ) {
						rewardName = connection.Connection_name;
					}
				} );
			} else if( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( rewardType ) == GiftItemType.AvatarMaterial ) {
				DataManager.MasterData.MasterAvatarLevelupMaterial.ForEach( material => {
					if( material.Avatar_levelup_material_id == rewardId ) {
						rewardName = material.Name;
					}
				} );
			} else if( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( rewardType ) == GiftItemType.CostumeOverLimitMaterial ) {
				DataManager.MasterData.MasterCostumeLimitMaterial.ForEach( material => {
					if( material.Costume_limit_material_id == rewardId ) {
						rewardName = material.Name;
					}
				} );
			} else if( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( rewardType ) == GiftItemType.Item ) {
				DataManager.MasterData.MasterItem.ForEach( item => {
					if( item.Item_id == rewardId ) {
						rewardName = item.Name;
					}
				} );
			} else if( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( rewardType ) == GiftItemType.LoveCrystal ) {
				// Keeps the generic type name and appends the item name in parentheses, giving
				// "TypeName(ItemName)".
				DataManager.MasterData.MasterCardEvolveItem.ForEach( loveCrystal => {
					if( loveCrystal.Card_evolve_item_id == rewardId ) {
						rewardName =  GiftItemTypeConverter.ConvertNameFromGiftItemType( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( rewardType ) ) + "(" + loveCrystal.Name + ")";
					}
				} );
			}
			return rewardName;
		}

		/// <summary>
		/// GiftItemTypeから報酬名称を取得
		/// </summary>
		public static string GetRewardName( int reward_type, int reward_id, int reward_count, bool conclude_unit = true )
		{
			string r_num = string.Empty;
			string r_num_caption = string.Empty;

			// Reuses the two-argument overload for the name, then fetches the unit caption for the
			// same type.
			r_num = GetRewardName( reward_type, reward_id );
			r_num_caption = GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( reward_type ) );

			// These five types return the bare name with no count, whatever conclude_unit says.
			if( GiftItemTypeConverter.ConvertGiftItemTypeFromInt( reward_type ) == GiftItemType.Avatar ||
				GiftItemTypeConverter.ConvertGiftItemTypeFromInt( reward_type ) == GiftItemType.Story ||
				GiftItemTypeConverter.ConvertGiftItemTypeFromInt( reward_type ) == GiftItemType.Episode ||
				GiftItemTypeConverter.ConvertGiftItemTypeFromInt( reward_type ) == GiftItemType.StoryUnit ||
				GiftItemTypeConverter.ConvertGiftItemTypeFromInt( reward_type ) == GiftItemType.GoodFriendRelation ) {
				return r_num;
			}

			// Other types append a space, the count and the caption: name "Potion" with count 3
			// becomes "Potion 3" followed by the caption text.
			if( conclude_unit ) {
				return r_num + " " + reward_count.ToString() + r_num_caption;
			} else {
				return r_num;
			}
		}

		#region Event
		public static MasterEvent GetMasterEvent( int eventId )
		{
			// Scans MasterEvent without a table null check; null rows are skipped and the first
			// row whose Id matches is returned.
			foreach( var master in DataManager.MasterData.MasterEvent ) {
				if( master != null ) {
					if( master.Id == eventId ) {
						return master;
					}
				}
			}
			Log.WithStack( "No matching data was found" );
			return null;
		}

		public static MasterEventPlayGuide GetMasterEventPlayGuide( int eventId )
		{
			// Keyed by Event_id; the first non-null guide row wins, otherwise a stack-traced log
			// and null.
			foreach( var master in DataManager.MasterData.MasterEventPlayGuide ) {
				if( master != null ) {
					if( master.Event_id == eventId ) {
						return master;
					}
				}
			}

			Log.WithStack( "No Matching data was found" );
			return null;
		}

		/// <summary>
		/// Weighted random pick among the event's character rows: gathers the rows and sums their
		/// Lottery_value, returning null when no rows match or the sum is zero or less.
		/// </summary>
		public static MasterEventCharacterLots GetEventTopCharacterMaster( int eventId )
		{
			var list = new List<MasterEventCharacterLots>();
			int lotteryValueSum = 0;
			foreach( var master in DataManager.MasterData.MasterEventCharacterLots ) {
				if( master.Event_id == eventId ) {
					list.Add( master );
					lotteryValueSum = lotteryValueSum + master.Lottery_value;
				}
			}

			if( list.Count <= 0 ) {
				Log.DebugFJ( "マスターがない" );
				return null;
			}

			if( lotteryValueSum <= 0 ) {
				Log.DebugFJ( "確率がおかしい" );
				return null;
			}

			// 当選番号の決定
			int at_value = UnityEngine.Random.Range( 0, lotteryValueSum );
			// Random.Range with ints excludes the upper bound, so the drawn value lies in
			// 0..sum-1; the first row whose running total exceeds it wins. Weights 3, 1, 6 (sum
			// 10): 0-2 pick the first, 3 the second, 4-9 the third; a zero-weight row is never
			// chosen.
			MasterEventCharacterLots result_item = list[ 0 ];
			int now_lottery_value = 0;
			foreach( var master in list ) {
				now_lottery_value = now_lottery_value + master.Lottery_value;

				if( at_value < now_lottery_value ) {
					result_item = master;
					break;
				}
			}
			return result_item;
		}

		/// <summary>
		/// 必要スタミナ数
		/// </summary>
		public static void GetEventNeedLp( int eventId, ref int easy, ref int normal, ref int hard, ref int expert )
		{
			// 現時点ではハードコーディングをしちゃう。
			easy = 5;
			normal = 10;
			hard = 15;
			expert = 20;

			// Each difficulty 1 to 4 is looked up separately; a found row's Need_lp replaces the
			// default, a missing one keeps it. Example: only a difficulty 3 row with Need_lp 12
			// gives 5, 10, 12, 20.
			MasterEventStage masterEasy = DataManager.MasterData.MasterEventStage.Find( ( obj ) => {
				return obj.Event_id == eventId && obj.Difficulty == 1;
			} );
			MasterEventStage masterNomal = DataManager.MasterData.MasterEventStage.Find( ( obj ) => {
				return obj.Event_id == eventId && obj.Difficulty == 2;
			} );
			MasterEventStage masterHard = DataManager.MasterData.MasterEventStage.Find( ( obj ) => {
				return obj.Event_id == eventId && obj.Difficulty == 3;
			} );
			MasterEventStage masterExpert = DataManager.MasterData.MasterEventStage.Find( ( obj ) => {
				return obj.Event_id == eventId && obj.Difficulty == 4;
			} );

			if( masterEasy != null ) {
				easy = masterEasy.Need_lp;
			}
			if( masterNomal != null ) {
				normal = masterNomal.Need_lp;
			}
			if( masterHard != null ) {
				hard = masterHard.Need_lp;
			}
			if( masterExpert != null ) {
				expert = masterExpert.Need_lp;
			}
		}

		/// <summary>
		/// 衣装ID取得
		/// </summary>
		public static void GetEventCostumeId( int eventId, ref int headId, ref int bodyId, ref int footId )
		{
			// Ids start at 0 so a caller can tell any slot that was not found.
			headId = 0;
			bodyId = 0;
			footId = 0;

			List<MasterEventTopCostume> eventTopCostumeList = new List<MasterEventTopCostume>();
			foreach( var master in DataManager.MasterData.MasterEventTopCostume ) {
				if( master.Event_id == eventId ) {
					eventTopCostumeList.Add( master );
				}
			}

			// 衣装が２着しかなかったら、存在しない
			if( eventTopCostumeList.Count <= 2 ) {
				// This branch sets IsNotExistEventTopCostume on the shared player event info and
				// returns with all ids still 0.
				DataManager.PlayerData.EventInfo.IsNotExistEventTopCostume = true;
				Log.DebugFJ( "マスターに衣装が足りない" );
				return;
			}

			bool isCheckedHead = false;
			bool isCkeckedBody = false;
			bool isCheckedFoot = false;

			// For each costume row, every matching event row routes it by Position: 1 head, 2
			// body, 3 foot, other values ignored. A later costume at the same position overwrites
			// an earlier one until all three are found, then the scan stops after that costume.
			foreach( var item in DataManager.MasterData.MasterCostume ) {
				foreach( var eventTopCostume in eventTopCostumeList ) {
					if( eventTopCostume.Costume_id == item.Costume_id ) {
						if( item.Position == 1 ) {
							headId = item.Costume_id;
							isCheckedHead = true;
						} else if( item.Position == 2 ) {
							bodyId = item.Costume_id;
							isCkeckedBody = true;
						} else if( item.Position == 3 ) {
							footId = item.Costume_id;
							isCheckedFoot = true;
						}
					}
				}

				if( isCheckedHead && isCkeckedBody && isCheckedFoot ) {
					break;
				}
			}

			// Missing slots are only logged; the ids that were found stay set.
			if( headId == 0 || bodyId == 0 || footId == 0 ) {
				Log.DebugFJ( "マスターの存在しない部位があります。" );
				Log.DebugFJ( "頭 ====> " + headId );
				Log.DebugFJ( "身体 ====> " + bodyId );
				Log.DebugFJ( "脚 ====> " + footId );
			}
		}

		/// <summary>
		/// MasterEventStageを取得
		/// </summary>
		public static MasterEventStage GetMasterEventStage( int musicId, int eventId, int difficulty )
		{
			// Triple key of music, event and difficulty; returns null silently when no row
			// matches.
			foreach( var master in DataManager.MasterData.MasterEventStage ) {
				if( musicId == master.Music_id &&
					eventId == master.Event_id &&
					difficulty == master.Difficulty ) {
					return master;
				}
			}

			return null;
		}

		/// <summary>
		/// MasterEventMusicを取得
		/// </summary>
		public static MasterEventMusic GetMasterEventMusic( int musicId, int eventId )
		{
			// Both music id and event id must match the same row; a miss is logged with both
			// values.
			foreach( var master in DataManager.MasterData.MasterEventMusic ) {
				if( ( musicId == master.Music_id ) && ( eventId == master.Event_id ) ) {
					return master;
				}
			}
			Valdezo.Debug.Log.Debug( "couldn't get MasterEventMusic. music id: " + musicId + " event id: " + eventId );
			return null;
		}

		/// <summary>
		/// イベントの得意楽曲アバターリスト取得
		/// </summary>
		public static List<MasterEventMusicForteAvatar> GetMasterEventMusicForteAvatarList( int musicId )
		{
			// Returns null when the table is missing, otherwise a possibly empty list; the
			// empty-list log only fires inside the table branch.
			List<MasterEventMusicForteAvatar> results = null;
			if( DataManager.MasterData.MasterEventMusicForteAvatar != null ) {
				results = new List<MasterEventMusicForteAvatar>();
				foreach( var avatar in DataManager.MasterData.MasterEventMusicForteAvatar ) {
					if( avatar.Music_id == musicId ) {
						results.Add( avatar );
					}
				}

				if( results == null || results.Count <= 0 ) {
					Log.Debug( "一致するイベント得意楽曲アバターリストが無いです。musicId : " + musicId );
				}
			}
			return results;
		}

		/// <summary>
		/// イベントスコアの設定
		/// </summary>
		public static void AddMasterEventScore( int eventId, ref List<MasterEventScore> refList )
		{
			// A null list is left untouched. Otherwise the caller's own list object is cleared and
			// refilled, so references held elsewhere see the new rows, then sorted ascending by
			// Event_point; List.Sort is unstable, so rows with equal points may swap.
			if( refList == null ) {
				return;
			}

			refList.Clear();
			foreach( var point in DataManager.MasterData.MasterEventScore ) {
				if( eventId == point.Event_id ) {
					refList.Add( point );
				}
			}

			refList.Sort( ( d0, d1 ) => d0.Event_point - d1.Event_point );
		}

		/// <summary>
		/// イベントコンボの設定
		/// </summary>
		public static void AddMasterEventCombo( int eventId, ref List<MasterEventCombo> refList )
		{
			// Same clear, refill and ascending Event_point sort as the score version, applied to
			// combo rows.
			if( refList == null ) {
				return;
			}

			refList.Clear();
			foreach( var point in DataManager.MasterData.MasterEventCombo ) {
				if( eventId == point.Event_id ) {
					refList.Add( point );
				}
			}

			refList.Sort( ( d0, d1 ) => d0.Event_point - d1.Event_point );
		}
		#endregion // Event

		/// <summary>
		/// With isOnlyHasVoice, keeps only voiced lines (Has_voice above 0) whose Open_date has
		/// passed at the current game time. FindAll always returns a new list, empty when nothing
		/// matches.
		/// </summary>
		public static List<MasterLinesCharacter> GetMasterLinesCharacter( int character_id, bool isOnlyHasVoice = false )
		{
			var masterLinesCharacterList = DataManager.MasterData.MasterLinesCharacter;

			if( isOnlyHasVoice ) {
				var time = DataManager.Instance.GetGameTime();
				return masterLinesCharacterList.FindAll( x => x.Character_id == character_id && x.Has_voice > 0 && time >= x.Open_date );
			}
			return masterLinesCharacterList.FindAll( x => x.Character_id == character_id );
		}

		/// <summary>
		/// Four filter combinations: hasVoice requires Has_voice above 0, and any nonzero isOpend
		/// requires Open_date to have passed at the current game time.
		/// </summary>
		public static List<MasterLinesCard> GetMasterLinesCard( int card_group_id, bool hasVoice = false, int isOpend = 0 )
		{
			var list = DataManager.MasterData.MasterLinesCard;

			if( hasVoice && isOpend != 0 ) {
				var time = DataManager.Instance.GetGameTime();
				return list.FindAll( x => x.Card_group_id == card_group_id && x.Has_voice > 0 && time >= x.Open_date );
			} else if( hasVoice ) {
				return list.FindAll( x => x.Card_group_id == card_group_id && x.Has_voice > 0 );
			} else if( isOpend != 0 ) {
				var time = DataManager.Instance.GetGameTime();
				return list.FindAll( x => x.Card_group_id == card_group_id && time >= x.Open_date );
			} else {
				return list.FindAll( x => x.Card_group_id == card_group_id );
			}
		}

		public static Scene.MusicSelect.MusicSet GetMaximumLessonTimeMusicSet()
		{
			var musicSets2 = new List<Scene.MusicSelect.MusicSet>();

			// Only the first lesson time entry is read. Each music's type comes from the first
			// master music row with the same id, or 0 if none, and is cast to PlayType.
			foreach( var musicList in DataManager.ResponseStageDailylist.LessonTimeList[0].LessonTimeMusicList ) {
				int musicFlag = 0;
				foreach( var music in DataManager.MasterData.MasterMusic ) {
					if( musicList.MusicId == music.Music_id ) {
						musicFlag = music.Type;
						break;
					}
				}

				// Only enabled sets are kept; a null set is logged as an error and skipped.
				var musicSet = Scene.MusicSelect.MusicSet.CreateMusicSet( musicList.MusicId, ( PlayType )musicFlag );
				if( musicSet != null ) {
					if( musicSet.isMusicEnable ) {
						musicSets2.Add( musicSet );
					}
				} else {
					Log.Error( "レッスンタイムのマスタに記載されている楽曲ID : " + musicList.MusicId + " はmaster_musicに入っていませんでした。" );
				}
			}
			if( musicSets2.Count == 0 ) {
				return null;
			}


			// Picks the set with the largest music_id: ids 12, 40, 25 give 40. Because i starts at
			// 0 and the test is strict, only ids above 0 can win and the first of equal ids is
			// kept; if none is above 0 the result is null.
			int i = 0;

			Scene.MusicSelect.MusicSet musicSet3 = null;
			foreach( var music in musicSets2 ) {
				if( i < music.music_id ) {
					musicSet3 = music;
					i = music.music_id;
				}
			}

			return musicSet3;
		}

		#endregion
	}
}
