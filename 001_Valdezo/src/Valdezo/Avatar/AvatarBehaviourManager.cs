/*
 * Picks which avatar lines to play for the home or room screen and records which lines have been
 * seen. OnAnalyze gets the executer for the requested situation and runs it. It then passes the
 * result through three list steps in order: placeholder avatar ids are replaced with real ones,
 * invalid and duplicate entries are removed, and entries for any avatar other than the first
 * entry's are dropped. Seen lines are kept per script id in DataManager.UserPreference, where both
 * IsAllreadyReadScriptId overloads look them up. The avatar-ordering helpers read
 * DataManager.PlayerData.AvatarList, and the ordered list is cached until the next OnAnalyze call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Utility;
using Valdezo.Data;

namespace Valdezo.Avatar
{
	/// <summary>
	/// アバターの振る舞いを管理するシングルトンレベル。
	/// データの探索など必要な情報の取得及びイベントのハンドリングを行う
	/// </summary>
	public class AvatarBehaviourManager : Singleton<AvatarBehaviourManager>
	{	
		// アバター再生できるシチュエーション（振る舞い)
		public enum AvatarBehaviourType
		{
			HOME,
			ROOM,
		}

		/// <summary>
		/// Maps each situation to the executer that produces its play data; the constructor fills
		/// it with one entry per enum value.
		/// </summary>
		Dictionary<AvatarBehaviourType, AvatarBehaviourExecuter.ExecuterBase> AvatarBehaviourExecuterDictinary;
		/// <summary>
		/// Despite its name this is a list; SetUp walks it to initialise every registered
		/// condition.
		/// </summary>
		public List<AvatarBehaviourCondition.AvatarBehaviourConditionImpl> AvatarBehaviourConditionDictionary;
		
		/// <summary>
		/// Result of GetPlayerAvatarInfoListStandardOrder, kept between calls; an empty list means
		/// it has not been built yet, and OnAnalyze empties it so the order is rebuilt from current
		/// player data.
		/// </summary>
		List<PlayerAvatarInfo> cachedPlayerAvatarInfoListStandardOrder;
		
		public AvatarBehaviourManager()
		{
			AvatarBehaviourExecuterDictinary = new Dictionary<AvatarBehaviourType, AvatarBehaviourExecuter.ExecuterBase>();

			AvatarBehaviourExecuterDictinary.Add(AvatarBehaviourType.HOME, new AvatarBehaviourExecuter.ExecuterHome());
			AvatarBehaviourExecuterDictinary.Add(AvatarBehaviourType.ROOM, new AvatarBehaviourExecuter.ExecuterRoom());

			// 条件の一覧を登録
			AvatarBehaviourConditionDictionary = new List<AvatarBehaviourCondition.AvatarBehaviourConditionImpl>(){
				AvatarBehaviourCondition.ConditionComeBack.Instance,
				AvatarBehaviourCondition.ConditionDayAfterRegistrationModeDay.Instance,
				AvatarBehaviourCondition.ConditionDayAfterRegistrationModeMonth.Instance,
				AvatarBehaviourCondition.ConditionHomeFirstAccessOfDay.Instance,
				AvatarBehaviourCondition.ConditionLoginAccumCount.Instance,
				AvatarBehaviourCondition.ConditionLoginMonthlyCount.Instance,
				AvatarBehaviourCondition.ConditionLoginOfMonthBegin.Instance,
				AvatarBehaviourCondition.ConditionLoginOfMonthEnd.Instance,
				AvatarBehaviourCondition.ConditionLifePointLessThan.Instance,
				AvatarBehaviourCondition.ConditionPreviousScenesElseMusicPlayAndRoom.Instance,
				AvatarBehaviourCondition.ConditionPreviousScenesMusicPlay.Instance,
				AvatarBehaviourCondition.ConditionPreviousScenesRoom.Instance,
				AvatarBehaviourCondition.ConditionRoomVisited.Instance,
				AvatarBehaviourCondition.ConditionTimeZone.Instance,
				AvatarBehaviourCondition.ConditionUserLevelOrLess.Instance,
				AvatarBehaviourCondition.ConditionUserLevelOrMore.Instance,
				AvatarBehaviourCondition.ConditionAvatarDressed.Instance,
				AvatarBehaviourCondition.ConditionCostumeDressed.Instance,
				AvatarBehaviourCondition.ConditionAvatarFirstPlay.Instance,
				AvatarBehaviourCondition.ConditionHighScore.Instance,
				AvatarBehaviourCondition.ConditionGetAvatarElapsedDate.Instance,
				AvatarBehaviourCondition.ConditionAvatarTalkDayAfter.Instance,
				AvatarBehaviourCondition.ConditionAvatarStillTalk.Instance,
			};

			cachedPlayerAvatarInfoListStandardOrder = new List<PlayerAvatarInfo>();
		}
		
		// 起動してから終了するまで破棄しない
		public override void OnInitialize()
		{
			DontDestroyOnLoad(this);
		}

		public override void OnFinalize()
		{
		}

		/// <summary>
		/// Setups your avatar behaviour module.
		/// </summary>
		public void SetUp(){
			
			// Calls Initalize on each registered condition in the order they were added in the
			// constructor.
			foreach(var condition in AvatarBehaviourConditionDictionary){
				condition.Initalize();		
			}
		}

		/// <summary>
		/// Gets the avatar behaviour executer.
		/// </summary>
		/// <returns>The avatar behaviour executer.</returns>
		/// <param name="avatarBehaviourType">Avatar behaviour type.</param>
		AvatarBehaviourExecuter.ExecuterBase GetAvatarBehaviourExecuter (AvatarBehaviourType avatarBehaviourType)
		{
			// Returns null with an error log when the type has no entry; OnAnalyze treats that
			// null as failure and returns null itself.
			if (!AvatarBehaviourExecuterDictinary.ContainsKey(avatarBehaviourType)) {
				Log.Error ("AvatarBehaviourExecuterDictinary did not contain : " + avatarBehaviourType);
				return null;
			}
			AvatarBehaviourExecuter.ExecuterBase result = AvatarBehaviourExecuterDictinary[avatarBehaviourType];
			if (result == null) {
				Log.Error ("result is null.");
			}
			
			return result;
		}

		public List<AvatarBehaviourPlayData> OnAnalyze(AvatarBehaviourType avatarBehaviourType)
		{
			// Clearing the cache here makes the next GetPlayerAvatarInfoListStandardOrder call
			// sort the current player data again.
			cachedPlayerAvatarInfoListStandardOrder.Clear();
			
			AvatarBehaviourConditionModule.ConditionModuleVisitedInfinite.Instance.OnCheck();

			var avatarBehaviourExecuter = GetAvatarBehaviourExecuter (avatarBehaviourType);
			if (avatarBehaviourExecuter == null) {
				Log.Error ("avatarBehaviourExecuter is null.");
				return null;
			}
			
			// Steps run in a fixed order: resolve placeholder avatar ids, drop invalid and
			// duplicate entries, keep only one avatar's lines, then record flags.
			var playDataList = avatarBehaviourExecuter.Execute ();

			playDataList = OptimizationAvatarBehaviourPlayData (playDataList);

			playDataList = UniqueAvatarBehaviourPlayData (playDataList);

			// Runs after duplicates are gone, so the first remaining entry decides which avatar's
			// lines survive.
			playDataList = OtherAvatarIdScriptDeleate (playDataList);

			// SavePlayFlags receives the negation, so HOME updates the flags in memory without
			// writing UserPreference, while ROOM writes them at once.
			bool isSaveUserPref = avatarBehaviourType == AvatarBehaviourType.HOME;
			SavePlayFlags(playDataList, !isSaveUserPref);

			if (isSaveUserPref) {
				// Runs only for HOME, after the flags for this result have been set.
				AvatarBehaviourCondition.ConditionHomeFirstAccessOfDay.HomeAccess ();
			}

			return playDataList;
		}

		/// <summary>
		/// Unique the avatar behaviour play data.　重複排除
		/// </summary>
		/// <returns>The avatar behaviour play data.</returns>
		/// <param name="playDataList">Play data list.</param>
		List<AvatarBehaviourPlayData> UniqueAvatarBehaviourPlayData(List<AvatarBehaviourPlayData> playDataList)
		{
			// The scan restarts after every removal because removing from a list during foreach
			// invalidates the enumerator; the loop ends on a pass with no removal, so n entries
			// can take up to n+1 passes.
			bool delealed = true;
			do{
				delealed = false;
				foreach (var data in playDataList) {
					if (!data.Valid()) {
						Log.Error ("AvatarBehaviourPlayData is not valid!!");
						// An entry whose ScriptId or Id is not positive is dropped before any
						// duplicate check.
						playDataList.Remove (data);
						delealed = true;
						break;
					}

					foreach (var avatarBehaviourData in playDataList) {
						// Reference comparison, so only the outer entry itself is skipped.
						if (data == avatarBehaviourData) {
							continue;
						}

						// Two entries are duplicates when both ScriptId and Id match; the outer
						// entry is kept and the match is removed. For example, A(5,3) followed by
						// B(5,3): checking A finds B and removes B.
						if (data.ScriptId == avatarBehaviourData.ScriptId
							&& data.Id == avatarBehaviourData.Id)
						{
							playDataList.Remove (avatarBehaviourData);
							delealed = true;
							break;
						}
					}

					if (delealed) {
						break;
					}
				}
			}while(delealed);

			return playDataList;
		}

		/// <summary>
		/// Saves the play flags. 再生したスクリプトからフラグを立てる
		/// </summary>
		/// <param name="playDataList">Play data list.</param>
		void SavePlayFlags(List<AvatarBehaviourPlayData> playDataList, bool isSaveUserPref = true)
		{
			foreach (var data in playDataList) {
				// Flags are grouped per ScriptId, and each record lists the ids already played for
				// that script.
				var flag = DataManager.UserPreference.AvatarBehaviourFlagDataList.Find (obj => obj.ScriptId == data.ScriptId);
				if (flag == null) {
					flag = new AvatarBehaviourFlagData (data.ScriptId, new int[]{data.Id});
					DataManager.UserPreference.AvatarBehaviourFlagDataList.Add (flag);
				}
				// Gives a record without a list an empty one before it is used.
				if (flag.IdList == null) {
					flag.IdList = new List<int> ();
				}
				if (!flag.IdList.Contains (data.Id)) {
					flag.IdList.Add (data.Id);
				}
			}

			// When false, the changes stay in the in-memory UserPreference until a later save
			// writes them.
			if (isSaveUserPref) {
				UserPreferenceUtility.Save (DataManager.UserPreference);
			}
		}

		/// <summary>
		/// Saves the flag.
		/// </summary>
		/// <param name="scriptId">Script identifier.</param>
		/// <param name="id">アバターID</param>
		public void SaveFlag(int scriptId, int id){
			// Non-positive ids are rejected with a log, and nothing is recorded.
			if (scriptId <= 0 || id <= 0) {
				Log.Error ("SaveFlag avatarId <= 0 || scriptId <= 0");
				return;
			}

			var flag = DataManager.UserPreference.AvatarBehaviourFlagDataList.Find (obj => obj.ScriptId == scriptId);
			if (flag == null) {
				flag = new AvatarBehaviourFlagData (scriptId, new int[]{id});
				DataManager.UserPreference.AvatarBehaviourFlagDataList.Add (flag);
			}
			if (flag.IdList == null) {
				flag.IdList = new List<int> ();
			}
			
			// Save runs only if this call added the id to IdList.
			var isSave = false;
			if (!flag.IdList.Contains (id)) {
				flag.IdList.Add (id);
				isSave = true;
			}

			if(isSave){
				UserPreferenceUtility.Save (DataManager.UserPreference);
			}
		}

		/// <summary>
		/// Optimizations the avatar behaviour play data.
		/// </summary>
		/// <returns>The avatar behaviour play data.</returns>
		/// <param name="playDataList">Play data list.</param>
		List<AvatarBehaviourPlayData> OptimizationAvatarBehaviourPlayData(List<AvatarBehaviourPlayData> playDataList)
		{
			// 特殊なアバターID: 記念日他
			int avatarId = 0;
			// Takes the last positive AvatarId in the list as the concrete avatar; for example,
			// ids [placeholder, 12, 15] give 15.
			foreach (var data in playDataList) {
				if (data.AvatarId > 0) {
					avatarId = data.AvatarId;
				}
			}
			if (avatarId > 0) {
				foreach (var data in playDataList) {
					// When a concrete avatar is present, every placeholder id from the special
					// list is replaced by it, so all lines stay on one avatar.
					if (AvatarBehaviourConditionModule.GetAvatarIdTypeNumber.GetAvatarIdTypeSpecialList.Contains (data.AvatarId)) {
						data.AvatarId = avatarId;
						data.Id = avatarId;
					}
				}
			} else {
				// Both ids are resolved once before the loop, so all Standard placeholders share
				// one id and all StandardOrOther placeholders share one random draw.
				var avatarIdStandard = GetAvatarId (AvatarBehaviourConditionModule.GetAvatarIdType.Standard);
				var avatarIdStandardOrOther = GetAvatarId (AvatarBehaviourConditionModule.GetAvatarIdType.StandardOrOther);
				foreach (var data in playDataList) {
					// Only non-positive ids are examined; one that is not in the special list is
					// logged and left unchanged, and UniqueAvatarBehaviourPlayData later drops it
					// if its Id is not positive.
					if (data.AvatarId <= 0) {
						if (AvatarBehaviourConditionModule.GetAvatarIdTypeNumber.GetAvatarIdTypeSpecialList.Contains (data.AvatarId)) {
							if (data.AvatarId == AvatarBehaviourConditionModule.GetAvatarIdTypeNumber.GetAvatarIdType_Number_Standard) {
								data.AvatarId = avatarIdStandard;
								data.Id = avatarIdStandard;
							} else if (data.AvatarId == AvatarBehaviourConditionModule.GetAvatarIdTypeNumber.GetAvatarIdType_Number_StandardOrOther) {
								data.AvatarId = avatarIdStandardOrOther;
								data.Id = avatarIdStandardOrOther;
							}
						}else{
							Log.Error ("data.AvatarId is invalid : avatarId : " + data.AvatarId);
						}
					}
				}
			}
			return playDataList;
		}

		/// <summary>
		/// Others the avatar identifier script deleate.
		/// パターン２：１つの条件で複数のセリフを同時にサンプリングした結果、他のアバターのセリフが返ってきた時に、残りのセリフを排除する
		/// </summary>
		/// <returns>The avatar identifier script deleate.</returns>
		/// <param name="playDataList">Play data list.</param>
		List<AvatarBehaviourPlayData> OtherAvatarIdScriptDeleate(List<AvatarBehaviourPlayData> playDataList){
			if (playDataList.Count > 0) {
				// The first entry's avatar wins, and walking backwards keeps indices valid while
				// removing; for example, avatars [7,7,9,7] become [7,7,7].
				int avatarId = playDataList [0].AvatarId;
				for (var index = playDataList.Count - 1; index >= 0; index--) {
					if (playDataList [index].AvatarId != avatarId) {
						playDataList.Remove (playDataList [index]);
					}
				}
			}
			return playDataList;
		}

		/// <summary>
		/// Gets the avatar identifier.
		/// </summary>
		/// <returns>The avatar identifier.</returns>
		/// <param name="type">Type.</param>
		int GetAvatarId(AvatarBehaviourConditionModule.GetAvatarIdType type){
			// Returns -1 when the player owns no avatars or the type matches no branch, and
			// callers here then use -1 as the avatar id.
			if (DataManager.PlayerData.AvatarList.Count <= 0) {
				Log.Error ("DataManager.PlayerData.AvatarList.Count <= 0, Invalid!!!");
				return -1;
			}
			
			if (type == AvatarBehaviourConditionModule.GetAvatarIdType.Standard) {
				return GetAvatarIdStandard ();
			}else if (type == AvatarBehaviourConditionModule.GetAvatarIdType.StandardOrOther) {
				return GetAvatarIdStandardOrOther ();
			}else if (type == AvatarBehaviourConditionModule.GetAvatarIdType.Random) {
				return GetAvatarIdRandom();
			}

			return -1;
		}

		/// <summary>
		/// Gets the avatar identifier standard.
		/// 通常
		/// </summary>
		/// <returns>The avatar identifier standard.</returns>
		public int GetAvatarIdStandard(){

			// ホーム画面で選択したアバターがいるか
			var favoritePlayerAvatarId = DataManager.PlayerData.PlayerInfo.FavoritePlayerAvatarId;
			// A favourite chosen on the home screen wins if it is still in AvatarList; otherwise
			// the highest level wins, with ties going to the smaller GetTime.
			if (!string.IsNullOrEmpty(favoritePlayerAvatarId)) {
				
				var playerAvatarInfo = DataManager.PlayerData.AvatarList.Find (obj => obj.AvatarInfo.PlayerAvatarId == favoritePlayerAvatarId);
				if (playerAvatarInfo != null) {
					return playerAvatarInfo.AvatarInfo.AvatarId;
				}
			}

			// レベルが高い順
			// 同じだったら先に手に入れた順
			PlayerAvatarInfo mostCloseToAvatar = null;
			// For example, levels 5 (GetTime 200), 5 (GetTime 100) and 3 select the second avatar.
			foreach (var avatar in DataManager.PlayerData.AvatarList) {
				if (mostCloseToAvatar == null) {
					mostCloseToAvatar = avatar;
				} else {
					if (mostCloseToAvatar.AvatarInfo.Level < avatar.AvatarInfo.Level) {
						mostCloseToAvatar = avatar;
					} else if (mostCloseToAvatar.AvatarInfo.Level == avatar.AvatarInfo.Level) {
						if (mostCloseToAvatar.AvatarInfo.GetTime > avatar.AvatarInfo.GetTime) {
							mostCloseToAvatar = avatar;
						}
					}
				}
			}

			if (mostCloseToAvatar != null) {
				return mostCloseToAvatar.MasterAvatar.Avatar_id;
			}
			Log.Error ("mostCloseToAvatar is null.");
			return -1;
		}

		/// <summary>
		/// Gets the player avatar info standard.
		/// </summary>
		/// <returns>The player avatar info standard.</returns>
		public PlayerAvatarInfo GetPlayerAvatarInfoStandard(){

			// ホーム画面で選択したアバターがいるか
			var favoritePlayerAvatarId = DataManager.PlayerData.PlayerInfo.FavoritePlayerAvatarId;
			// Makes the same choice as GetAvatarIdStandard but returns the whole PlayerAvatarInfo;
			// the result is null only when AvatarList is empty.
			if (favoritePlayerAvatarId != null && !favoritePlayerAvatarId.Equals(string.Empty)) {
				
				var playerAvatarInfo = DataManager.PlayerData.AvatarList.Find (obj => obj.AvatarInfo.PlayerAvatarId.Equals(favoritePlayerAvatarId));
				if (playerAvatarInfo != null) {
					return playerAvatarInfo;
				}
			}

			PlayerAvatarInfo mostCloseToAvatar = null;

			foreach (var avatar in DataManager.PlayerData.AvatarList) {
				if (mostCloseToAvatar == null) {
					mostCloseToAvatar = avatar;
				} else {
					if (mostCloseToAvatar.AvatarInfo.Level < avatar.AvatarInfo.Level) {
						mostCloseToAvatar = avatar;
					} else if (mostCloseToAvatar.AvatarInfo.Level == avatar.AvatarInfo.Level) {
						if (mostCloseToAvatar.AvatarInfo.GetTime > avatar.AvatarInfo.GetTime) {
							mostCloseToAvatar = avatar;
						}
					}
				}
			}

			if (mostCloseToAvatar != null) {
				return mostCloseToAvatar;
			}
			Log.Error ("mostCloseToAvatar is null.");
			return null;
		}

		/// <summary>
		/// Gets the avatar identifier standard or other.
		/// 80%で通常のアバターを返す
		/// 20%で別のアバターを返す
		/// シャッフル
		/// </summary>
		/// <returns>The avatar identifier standard or other.</returns>
		public int GetAvatarIdStandardOrOther(){
			int result = 0;
			// Integer Range excludes 100 and gives 0 to 99, so values 0 to 79, 80 out of 100, pick
			// the standard avatar.
			var randValue = UnityEngine.Random.Range (0, 100);
			if (randValue < 80) {
				result = GetAvatarId (AvatarBehaviourConditionModule.GetAvatarIdType.Standard);
			} else {
				var standardId = GetAvatarId( AvatarBehaviourConditionModule.GetAvatarIdType.Standard);
				var avatarIdList = new List<int> ();
				foreach (var avatar in DataManager.PlayerData.AvatarList) {
					avatarIdList.Add (avatar.MasterAvatar.Avatar_id);
				}
				// With only one owned avatar the standard id is kept, so this branch returns that
				// same avatar; for example, ids [3,8,11] with standard 8 pick 3 or 11 evenly.
				if (avatarIdList.Count > 1 && avatarIdList.Contains (standardId)) {
					avatarIdList.Remove (standardId);
				}
				result = avatarIdList [UnityEngine.Random.Range (0, avatarIdList.Count)];
			}

			return result;
		}

		/// <summary>
		/// Gets the avatar identifier random.
		/// </summary>
		/// <returns>The avatar identifier random.</returns>
		public int GetAvatarIdRandom(){
			int result = 0;
			var avatarIdList = new List<int> ();
			foreach (var avatar in DataManager.PlayerData.AvatarList) {
				avatarIdList.Add (avatar.MasterAvatar.Avatar_id);
			}
			// Draws evenly over owned avatars; GetAvatarId checks that the list is not empty
			// before calling, and an empty list would put the index out of range.
			result = avatarIdList [UnityEngine.Random.Range (0, avatarIdList.Count)];

			return result;
		}

		/// <summary>
		/// Determines if is allready read script identifier by scriptId.
		/// </summary>
		/// <returns><c>true</c> if is allready read script identifier by scriptId; otherwise, <c>false</c>.</returns>
		/// <param name="scriptId">Script identifier.</param>
		public bool IsAllreadyReadScriptId(int scriptId)
		{
			var flag = DataManager.UserPreference.AvatarBehaviourFlagDataList.Find (obj => obj.ScriptId == scriptId);
			// True once any id has been recorded for the script.
			if (flag != null && flag.IdList != null && flag.IdList.Count > 0) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Determines if is allready read script identifier.
		/// </summary>
		/// <returns><c>true</c> if is allready read script identifier; otherwise, <c>false</c>.</returns>
		/// <param name="scriptId">Script identifier.</param>
		public bool IsAllreadyReadScriptId(int scriptId, int id)
		{
			var flag = DataManager.UserPreference.AvatarBehaviourFlagDataList.Find (obj => obj.ScriptId == scriptId);
			if (flag != null) {
				if (flag.IdList != null && flag.IdList.Count > 0) {
					// List.Find returns 0 when nothing matches, so the positive check means an id
					// of 0 or below is never reported as read.
					var result = flag.IdList.Find (obj => obj == id);
					if (result > 0) {
						return true;
					}
				}
			}
			return false;
		}
		
		public List<PlayerAvatarInfo> GetPlayerAvatarInfoListStandardOrder()
		{
			// Returns the cached list itself, so callers share it until OnAnalyze clears it; an
			// empty AvatarList leaves the cache empty, and the list is sorted again on every call.
			if (cachedPlayerAvatarInfoListStandardOrder.Count > 0) {
				return cachedPlayerAvatarInfoListStandardOrder;
			}
			
			var playerAvatarInfoList = new List<PlayerAvatarInfo> (DataManager.PlayerData.AvatarList);
			// Sorts by level descending, then by GetTime descending, so the latest acquired comes
			// first; this tie-break is the reverse of GetAvatarIdStandard's, and equal pairs
			// return 0, which List.Sort does not keep in a fixed order.
			playerAvatarInfoList.Sort ((x, y) => {
				if (x.AvatarInfo.Level > y.AvatarInfo.Level) {
					return -1;
				}else if (x.AvatarInfo.Level < y.AvatarInfo.Level) {
					return 1;
				}else{
					if (x.AvatarInfo.GetTime != y.AvatarInfo.GetTime) {
						if (x.AvatarInfo.GetTime > y.AvatarInfo.GetTime) {
							return -1;
						}else{
							return 1;
						}
					}else{
						return 0;
					}			
				}
			});
			
			// The first avatar marked IsFavorite is moved to the front, whatever its level.
			var playerAvatarInfo = playerAvatarInfoList.Find(obj => obj.IsFavorite);
			if (playerAvatarInfo != null) {
				playerAvatarInfoList.Remove(playerAvatarInfo);
				playerAvatarInfoList.Insert(0, playerAvatarInfo);
			}
			cachedPlayerAvatarInfoListStandardOrder = playerAvatarInfoList;
			return cachedPlayerAvatarInfoListStandardOrder;			
		}
	}
}
