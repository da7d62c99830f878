/*
 * Turns server response data into client state and holds helpers that merge or derive values from
 * it. AssetParse gets a response body either through the asset download manager or by decryption,
 * unpacks it as MessagePack, and stores the music, assets and story hash sections in DataManager.
 * The private helpers read and write the shared DataManager.PlayerData and
 * DataManager.UserPreference. They merge evolve-item counts, check mission state, choose which
 * newly released stage to remember locally, and make sure EventInfo holds the object type that
 * fits an event type. Two integer lists hold error-level codes, and a retry callback re-sends the
 * saved API request through NetworkManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Utility;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.EventScene;

/// <summary>
/// response parameter 処理
/// </summary>
public partial class ParseResponseParameter {

	/// <summary>
	/// Readonly only fixes the field reference; the list itself is a mutable List&lt;int&gt;. Codes
	/// are grouped under the comments above each run, and 1500 is also in specialErrorLevel, so a
	/// code can belong to both lists.
	/// </summary>
	private readonly List<int> errorLevelAlert = new List<int>() {
		// Player (common)
		12, 69,
		// PlayerToken
		100, 101, 102, 103,
		// UserToken
		200, 201, 202, 203, 204, 205, 206, 207, 208, 209, 210, 211, 212, 213, 214, 215, 216, 217,
		// ClientId
		300,
		// Device + Player
		400, 401, 402,
		// PlayerToken + Player
		500,
		// Card + Player
		600, 603, 704,
		// EpisodeRelease
		900,
		// Avatar / Costume / Deck / Favorite / Lead
		1000, 1001, 1002,
		// Bonus
		1100, 1101,
		// GachaLot
		1200, 1201, 1202, 1203,
		// Mission
		1300, 1301, 1302, 1303,
		// CostumeDrip
		1400, 1401, 1402, 1403, 1404, 1405,
		// GiftReceive
		1500,
		// WebPage
		5000,
		// MusicVideo
		5001
	};

	/// <summary>
	/// Holds the single code 1500, which errorLevelAlert also contains.
	/// </summary>
	private readonly List<int> specialErrorLevel = new List<int>() {
		// GiftReceive
		1500
	};

	/// <summary>
	/// Returns true whenever it reaches the end; a decode or unpack failure comes out as an
	/// exception, not as false. Keys other than MusicHash, AssetsHash and StoryHash are skipped,
	/// and a key that is absent leaves the matching DataManager field as it was.
	/// </summary>
	public bool AssetParse (URLClient.HTTPClient responseData, bool dba = false) {
		var decodePack = new Dictionary<object, object>();
		byte[] bytes = null;
		// dba picks the source: the raw response bytes go to GetDbaFile, otherwise the response
		// text goes to CryptUtility.Decrypt.
		if (dba) {
			bytes = Singleton<AssetDownloadManager>.Instance.GetDbaFile (responseData.Response.ContentToBytes ());
		} else {
			bytes = CryptUtility.Decrypt (responseData.Response.ContentToString ());
		}
		MsgPack.BoxingPacker unpack = new MsgPack.BoxingPacker ();
		// The as-cast yields null when the unpacked root is not a Dictionary<object,object>, and
		// the foreach below then throws NullReferenceException.
		decodePack = unpack.Unpack (bytes) as Dictionary<object,object>;

		foreach (var dic in decodePack) {
			// MessagePack map keys arrive as byte arrays and are turned into strings before the
			// switch; a key that is not a byte[] reaches the converter as null.
			var key = ConvertUtility.ConvertByteToStringEncode (dic.Key as byte[]);
			switch (key) {
			case "MusicHash" :
				DataManager.MusicData = new DownloadData (dic.Value as Dictionary<object, object>);
				break;
			case "AssetsHash" :
				DataManager.AssetData = new DownloadData (dic.Value as Dictionary<object, object>);
				break;
			case "StoryHash" :
				DataManager.StoryData = new DownloadData (dic.Value as Dictionary<object, object>);
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// Wraps apiRetry in an EventDelegate so it can be attached as a callback; each call builds a
	/// new delegate object.
	/// </summary>
	private EventDelegate apiRetryDelegate () {
		return new EventDelegate (new EventDelegate.Callback (apiRetry));
	}

	/// <summary>
	/// Re-sends whatever request NetworkManager has saved; this class keeps no request of its own.
	/// </summary>
	private void apiRetry () {
		NetworkManager.Instance.RetrySavedApiRequest ();
	}

	/// =======================================================
	///  UpdateCardEvolveItemList
	///  @param : originList
	///  @param : updateList
	///  @note : Adding or Updating Item In Origin List.
	/// =======================================================
	private void UpdateCardEvolveItemList (List<CardEvolveItemInfo> originList,
	                                   List<CardEvolveItemInfo> updateList) {
		// A null update list is logged and leaves originList untouched; a null originList is not
		// checked and fails at Find.
		if (updateList == null) {
			Valdezo.Debug.Log.WithStack ("updateList is null.");
			return;
		}
		for (int i = 0; i < updateList.Count; i++) {
			var updateListOne = updateList [i];
			if (updateListOne == null) {
				Valdezo.Debug.Log.WithStack ("updateListOne is null.");
				continue;
			}
			// Null entries in originList are skipped by the predicate, and Find returns the first
			// match, so if originList holds duplicate ids only the first one is updated.
			var oneOfOriginList = originList.Find (one => {
				return one != null && one.CardEvolveItemId == updateListOne.CardEvolveItemId;
			});
			// Count is replaced, not added: origin [{id 5, Count 3}] with update [{id 5, Count 7},
			// {id 9, Count 1}] becomes [{id 5, Count 7}, {id 9, Count 1}]. New entries are added
			// by reference, so a later update entry with the same id overwrites the Count on that
			// shared object.
			if (oneOfOriginList != null) {
				oneOfOriginList.Count = updateListOne.Count;
			} else {
				originList.Add (updateListOne);
			}
		}
	}

	private bool HasJustClearedMission () {
		// This is true as soon as any mission's status equals MissionStatusType.Clear. An empty mission
		// list gives false.
		foreach (var p in DataManager.PlayerData.PlayerMissionList) {
			if (p.MissionInfo.Status == (int)MissionStatusType.Clear) {
				return true;
			}
		}
		return false;
	}

	/// =======================================================
	///  LocalSaveLastReleaseMusicInfo
	///  @param : addStages
	///  @note : 最後に解禁した楽曲情報をローカルに保存する
	/// =======================================================
	private void LocalSaveLastReleaseMusicInfo (List<PlayerStageInfo> addStages) {
		// A null list throws here; an empty one returns without touching UserPreference or logging
		// anything.
		if (addStages.Count <= 0) {
			return;
		}

		var hasMusicList = new List<PlayerStageInfo> ();
		var hasNotMusicList = new List<PlayerStageInfo> ();
		PlayerStageInfo resultStageInfo = null;

		// A stage counts as owned when any StageList entry has the same MusicId. If addStages were
		// already merged into StageList, each one matches itself and all of them go to
		// hasMusicList.
		foreach (var addStage in addStages) {
			var hasMusic = false;
			foreach (var stage in DataManager.PlayerData.StageList) {
				if (addStage.StageInfo.MusicId == stage.StageInfo.MusicId) {
					hasMusic = true;
					break;
				}
			}

			if (hasMusic) {
				hasMusicList.Add (addStage);
			} else {
				hasNotMusicList.Add (addStage);
			}
		}

		// Stages whose music is not yet in StageList take priority; owned music is considered only
		// when there are no new-music stages at all.
		if (hasNotMusicList.Count > 0) {
			// The first pass finds the highest release level, and the second picks the highest
			// Difficulty among stages at that level. Example: (music 1, level 3, diff 2), (music
			// 2, level 5, diff 1), (music 2, level 5, diff 3) gives level 5 and then the diff 3
			// stage. Strict < keeps the first stage on a tie.
			var maxReleaseLevel = -1;
			foreach (var stage in hasNotMusicList) {
				var releaseLevel = MasterDataUtility.GetMusicReleaseLevelById (stage.StageInfo.MusicId);
				if (maxReleaseLevel < releaseLevel) {
					maxReleaseLevel = releaseLevel;
				}
			}
			var maxDifficulty = -1;
			foreach (var stage in hasNotMusicList) {
				// Release levels are looked up again rather than cached, so
				// GetMusicReleaseLevelById runs twice per stage.
				var releaseLevel = MasterDataUtility.GetMusicReleaseLevelById (stage.StageInfo.MusicId);
				if (releaseLevel == maxReleaseLevel) {
					if (maxDifficulty < stage.StageInfo.Difficulty) {
						maxDifficulty = stage.StageInfo.Difficulty;
						resultStageInfo = stage;
					}
				}
			}
		} else if (hasMusicList.Count > 0) {
			// Picks the highest Difficulty among owned-music stages, with the first one winning
			// ties; release level plays no part here.
			var maxDifficulty = -1;
			foreach (var stage in hasMusicList) {
				if (maxDifficulty < stage.StageInfo.Difficulty) {
					maxDifficulty = stage.StageInfo.Difficulty;
					resultStageInfo = stage;
				}
			}
		}

		// resultStageInfo stays null only when no candidate beats the -1 starting values, and then
		// nothing is saved.
		if(resultStageInfo != null) {
			Valdezo.Data.DataManager.UserPreference.LastReleaseMusicId_ = resultStageInfo.StageInfo.MusicId;
			Valdezo.Data.DataManager.UserPreference.LastReleaseMusicDifficulty_ = resultStageInfo.StageInfo.Difficulty;
			Valdezo.Utility.UserPreferenceUtility.Save(Valdezo.Data.DataManager.UserPreference);
		}else{
            Valdezo.Debug.Log.Error("LocalSaveLastReleaseMusicInfo resultStageInfo none");
        }
	}

	/// =======================================================
	///  InitEventInfoData
	///  @param : eventType クエストイベントの種類
	/// =======================================================
	private void InitEventInfoData (int eventType) {
		// Values other than Soul, Ghost and Marathon fall through the switch and leave EventInfo
		// unchanged.
		var setEventType = (EventUtility.EventType)eventType;
		switch (setEventType) {
        case EventUtility.EventType.Soul:
            // The Soul event info is replaced only when it is not already an EventSoulInfo, so the
            // existing Soul data is kept when the type repeats.
            if (!(DataManager.PlayerData.EventInfo is EventSoulInfo)) {
                DataManager.PlayerData.EventInfo = new EventSoulInfo ();
            }
            break;
        case EventUtility.EventType.Ghost:
            // The is test is false for null, so a null EventInfo is replaced here, as in the Soul
            // case.
            if (!(DataManager.PlayerData.EventInfo is EventGhostInfo)) {
                DataManager.PlayerData.EventInfo = new EventGhostInfo ();
            }
            break;
        case EventUtility.EventType.Marathon:
            // Until one is kept, EventInfo gives a blank info (event id 0) that is not kept.
            if (DataManager.PlayerData.EventInfo.GetType () != typeof (EventInfoBase) || DataManager.PlayerData.EventInfo.EventId == 0) {
                DataManager.PlayerData.EventInfo = new EventInfoBase ();
            }
            break;
		}
	}
}
