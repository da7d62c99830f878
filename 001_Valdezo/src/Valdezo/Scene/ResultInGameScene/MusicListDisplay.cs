/*
 * Builds and shows the song list screen with three tabs (normal, daily and special). Each tab is
 * filled from master and player data, ordered, has its next song to unlock flagged, and is then
 * handed to the scroll view. OnActivateStart waits for the daily stage list request to finish.
 * OnActivateComplete then caches the playing BGM, restores the last chosen tab and wires the tab
 * switch. Tab presses rebuild the list through SetMusicList and save the tab index in player data.
 * The cached BGM fields let playBgm bring back the screen music after a row's sample preview,
 * whether that music was started by cue name or by cue ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.ResultInGameScene
{
	/// <summary>
	/// 曲一覧画面.
	/// </summary>
	public class MusicListDisplay : DisplayBase
	{
		/// <summary>
		/// セルの幅.
		/// </summary>
		private const float cellWidth_ = 1848f;

		/// <summary>
		/// スクロールビュー.
		/// </summary>
		[SerializeField]
		private ScrollViewMusicList scrollView_;

		/// <summary>
		/// 曲情報一覧.
		/// </summary>
		private List<MusicInformationStatus> list_;

		/// <summary>
		/// ダイアログの置き場.
		/// </summary>
		[SerializeField]
		private UIPanel dialogYard_;

		/// <summary>
		/// 親パネル.
		/// </summary>
		[SerializeField]
		private UIWidget parentPanel_;

		/// <summary>
		/// スライダー.
		/// </summary>
		[SerializeField]
		private Valdezo.Parts.ButtonSwitch.ButtonSwitch buttonSwitch_;

		/// <summary>
		/// 合計得点数.
		/// </summary>
		[SerializeField]
		private UILabel totalRecodeLabel_;

		/// <summary>
		///  最初に出現する吹き出しオブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject beginnerBalloonObject_;

		/// <summary>
		/// 最後に使用したBGMのCueName.
		/// </summary>
		private string cachedBgmCueName_ = string.Empty;
        
        /// <summary>
        /// 最後に使用したBGMのID.
        /// </summary>
        private int cachedBgmId_ = 0;

		/// <summary>
		/// ホームボタン.
		/// </summary>
		public void OnHomeButton ()
		{
			// Fades back to the my page top display through opaque black.
			GameManager.Instance_.FadeTransitionDisplay (
				GameManager.Displays.MyPageTop,
				new Color (0f, 0f, 0f, 1f),
				false,
				null
			);
		}

		/// <summary>
		/// タブ選択ボタンを押した際の処理.
		/// </summary>
		/// <param name="buttonSwitch">選択されたボタン.</param>
		private void OnTabButtonAction (Valdezo.Parts.ButtonSwitch.ButtonSwitch buttonSwitch)
		{
			// Restores the cached screen BGM first, so a sample preview started from a row stops
			// when the tab changes.
			this.playBgm ();
			buttonSwitch.Change (buttonSwitch.CurrentIndexNo_.Value);
			// The int index is cast straight to PlayType, so the tab order has to match the enum
			// values.
			SetMusicList ((PlayType)buttonSwitch.CurrentIndexNo_);
			// OnActivateComplete reads this back through PlayTypeConverter to reopen the same tab
			// on the next visit.
			DataManager.PlayerData.LastSelectedMusicListPlayType = buttonSwitch.CurrentIndexNo_.Value;
			MainSoundManager.Instance_.PlaySE (SeConst.Selection, null);
		}

		/// <summary>
		/// 画面切り替え時などにBGMを再生する.
		/// </summary>
		private void playBgm()
		{
			// CueNameで流していた場合
			if (this.cachedBgmCueName_ != string.Empty) {
				// Restarts only when a different cue is now playing, so a tab press while the
				// screen BGM still plays does not restart it from the top.
				if (this.cachedBgmCueName_ != MainSoundManager.Instance_.GetTheBGMCueName ()) {
					MainSoundManager.Instance_.StopBGM (0.0f);
					MainSoundManager.Instance_.PlayBGM (this.cachedBgmCueName_, 0.0f);
				}
			} else {
				// CueIDで流していた場合
				if (this.cachedBgmId_ != MainSoundManager.Instance_.GetTheBGMCueID ()) {
					// This branch is reached when the BGM was cached by ID; it replays that ID
					// with the same third argument that the rows' sample preview uses.
					MainSoundManager.Instance_.StopBGM (0.0f);
		            MainSoundManager.Instance_.PlayBGMByID (this.cachedBgmId_, 0.0f, "PreviewMusic_15s");
		        }
			}
		}
		protected override void OnAwake ()
		{
			// Created once. The daily tab refills this same list, while the normal and special
			// tabs replace it with a newly sorted list.
			this.list_ = new List<MusicInformationStatus> ();
		}

		/// <summary>
		/// 開始演出時の処理.
		/// </summary>
		/// <returns>The activate complete.</returns>
		public override IEnumerator OnDeactivateStart ()
		{
			yield break;
		}

		/// <summary>
		/// 終了演出時の処理.
		/// </summary>
		/// <returns>The activate complete.</returns>
		public override IEnumerator OnDeactivateComplete ()
		{
			yield break;
		}

		/// <summary>
		/// 曲一覧の準備をする時.
		/// </summary>
		/// <returns>The activate start.</returns>
		public override IEnumerator OnActivateStart ()
		{
			// The request's callback sets this flag, and the coroutine yields one frame at a time
			// until it does, so activation waits for the daily stage list.
			bool isApiEnd = false;
			Singleton<ApiManager>.Instance.StageDailylist (() => {
				isApiEnd = true;
			});

			// If the callback already ran during the call, no frame is yielded.
			if (!isApiEnd) {
				do {
					yield return null;
				} while (!isApiEnd);
			}
		}

		/// <summary>
		/// スタート時の演出.
		/// </summary>
		/// <returns>The activate complete.</returns>
		public override IEnumerator OnActivateComplete ()
		{
			// Has to run before anything can trigger playBgm, because the tab callback and the
			// scroll view's action both compare against these cached values.
			this.GetCurrentBgm();

			// The saved tab's list is built before the switch is set up with OnTabButtonAction as
			// its callback.
			var tabType = PlayTypeConverter.ConvertFromInt (DataManager.PlayerData.LastSelectedMusicListPlayType);
			SetMusicList (tabType);
			buttonSwitch_.SetUp (0, (int)tabType, OnTabButtonAction);

			int totalScore = DataManager.PlayerData.TotalMusciScore;
			totalRecodeLabel_.text = totalScore.ToString ();
			// The beginner balloon shows only while the total score is exactly 0.
			if (totalScore != 0)
				beginnerBalloonObject_.SetActive (false);
			else
				beginnerBalloonObject_.SetActive (true);

			// Assigned only when no action is set yet, so reactivation keeps any handler already
			// in place.
			if (scrollView_ != null && scrollView_.OnMusicEndAction == null) {
				scrollView_.OnMusicEndAction = () => { this.playBgm(); };
			}

			OpenMusicListFirstDialog ();
			yield break;
		}

		/// <summary>
		/// 現在のBGMの再生情報を保持します.
		/// </summary>
		private void GetCurrentBgm()
		{
			// Only one of the two fields stays meaningful and the other is reset, because playBgm
			// chooses its branch by whether the cue name is empty.
			if (MainSoundManager.Instance_.IsBGMonID())
			{
				this.cachedBgmId_ = MainSoundManager.Instance_.GetTheBGMCueID();
				this.cachedBgmCueName_ = string.Empty;
			}
			else
			{
				this.cachedBgmId_ = 0;
				this.cachedBgmCueName_ = MainSoundManager.Instance_.GetTheBGMCueName();
		    }
		}
		
		/// <summary>
		/// ソート用のパラメーターを取得します.
		/// </summary>
		/// <param name="_musicId">音楽識別ID ID</param>
		/// <returns>ソートのしやすい形のプレイヤーレベル.</returns>
		private int GetSortParameter(int _musicId)
		{
			// The first release entry with this ID wins. A song without one logs an error and gets
			// 0, which sorts it first within its lock group.
			foreach (var music in DataManager.MasterData.MasterMusicRelease) {
				if(music.Music_id == _musicId){
					return music.Player_level;
				}
			}
			Log.Error ("MasterMusicRelease was not found.");
			return 0;
		}

		/// <summary>
		/// 楽曲のソート順を取得します.
		/// </summary>
		/// <param name="_musicId">楽曲ID</param>
		/// <returns>1:解禁済み　0:未解禁.</returns>
		private int GetSortReleaseNormalMusic(int _musicId)
		{
			foreach (var music in DataManager.MasterData.MasterMusicRelease) {
				if(music.Music_id == _musicId){
					// Unlocked once the player's level reaches the requirement: at level 10, a
					// song needing 10 gives 1 and one needing 11 gives 0.
					if(music.Player_level <= DataManager.PlayerData.PlayerInfo.Level){
						//解禁済み
						return 1;
					} else {
						//未解禁
						return 0 ;
					}
				}
			}
			Log.Error ("MasterMusicRelease was not found.");
			return 0 ;
		}

		/// <summary>
		/// 何個目の曲解禁の合計スコアかを取得する.
		/// </summary>
		/// <param name="musicId">楽曲ID.</param>
		/// <returns>何個目の曲解禁の合計スコア</returns>
		private int GetSpecialMusicReleasePoint (int musicId)
		{
			if (DataManager.PlayerData.MusicTotalScoreDictionary.ContainsKey (musicId)) {
				// The stored value is the total score needed to unlock this special song.
				return DataManager.PlayerData.MusicTotalScoreDictionary [musicId];
			}
			Log.Error ("MasterMusic was not found.");
			return 0;
		}
		
		/// <summary>
		/// 特定楽曲ソート順取得
		/// </summary>
		/// <param name="musicId">楽曲ID</param>
		/// <returns>1:解禁済み　0:未解禁.</returns>
		private int GetSortReleaseSpecialMusic(int musicId)
		{
			if (DataManager.PlayerData.MusicTotalScoreDictionary.ContainsKey (musicId)) {
				// Unlocked once the total score reaches the threshold: a threshold of 500 gives 1
				// at a total of 500 and 0 at 499. Missing IDs count as locked.
				if (DataManager.PlayerData.MusicTotalScoreDictionary [musicId] <= DataManager.PlayerData.TotalMusciScore) {
					//解禁済み
					return 1;

				} else {
					//未解禁
					return 0 ;
				}
			}
			Log.Debug ("Dictionary key was not found.");
			return 0;
		}
		
		/// <summary>
		/// セル出現のアニメーション.
		/// </summary>
		private IEnumerator CellAnimation ()
		{
			//一回フレームを乗り切る必要がある。
			yield return null;
			yield return new WaitForEndOfFrame ();
			//キャッシュ。
			MusicListParts[] parts = this.scrollView_.GetComponentsInChildren<MusicListParts> ();
			foreach(MusicListParts part in parts) {
				if (part.Index_ == 0) {
					// Each row jumps to x 3000 and tweens back to x 924, and row n takes 0.2 × (n
					// + 1) seconds. Row 2, for example, arrives after 0.6 s while its slide sound
					// fires at 0.4 s.
					part.transform.localPosition = new Vector3 (3000, part.transform.localPosition.y, part.transform.localPosition.z);
					part.transform.DOLocalMoveX (924, 0.20f);

					MainSoundManager.Instance_.PlaySE (SeConst.Slide, null);
				} else {
					part.transform.localPosition = new Vector3 (3000, part.transform.localPosition.y, part.transform.localPosition.z);
					part.transform.DOLocalMoveX (924, part.Index_ * 0.20f + 0.20f);
					// Invoke finds the method by its name string, so renaming PlaySlideSE would
					// stop these sounds.
					Invoke ("PlaySlideSE", part.Index_ * 0.20f);
				}
			}
		}

		/// <summary>
		/// スライドの方SEを流す.
		/// </summary>
		private void PlaySlideSE ()
		{
			MainSoundManager.Instance_.PlaySE (SeConst.Slide, null);
		}
		protected override GameManager.Displays Displays_ {
			get {
				return GameManager.Displays.MusicList;
			}
		}

		/// <summary>
		/// 次解禁予定の曲を楽曲リストの中から探す.
		/// </summary>
		/// <param name="playType">楽曲タイプ.</param>
		private void SearchNextMusic(PlayType playType) {
			// On the normal tab this stays -1 when every listed song is already unlocked or has no
			// release entry.
			int musicId = -1;
			int minValue = Int32.MaxValue;
			if (playType == PlayType.Normal) {
				//プレイヤーレベル上昇曲を処理する区間
				foreach(var x in this.list_){
					foreach(MasterMusicRelease music in DataManager.MasterData.MasterMusicRelease){
						if(x.MusicId_ == music.Music_id){
							if(music.Player_level > DataManager.PlayerData.PlayerInfo.Level){
								if(minValue > music.Player_level){
									minValue = music.Player_level;
									musicId = music.Music_id;
								}
							}
							break;
						}
					}
				}
			} else if (playType == PlayType.Special) {
				//リザルト上昇曲を処理する区間
				foreach(int x in DataManager.PlayerData.MusicTotalScoreDictionary.Values){
					//プレイヤーの合計得点数より高い解禁条件のうち、最も低い解禁条件の曲を選択する
					if(DataManager.PlayerData.TotalMusciScore < x && x < minValue){
						// Scans every dictionary entry, not only the listed songs: a total of 500
						// with thresholds 300, 800 and 1200 gives 800.
						minValue = x;
					}
				}
				// If two songs share the threshold, whichever the dictionary enumerates first is
				// chosen. If no threshold is above the total, minValue stays Int32.MaxValue and
				// the default pair's key 0 is used unless an entry holds that value.
				musicId = DataManager.PlayerData.MusicTotalScoreDictionary.FirstOrDefault (x => x.Value == minValue).Key;
			}
			
			foreach(var x in this.list_){
				if(x.MusicId_ == musicId){
					// Only the first matching row is flagged. Rows are new objects on every
					// rebuild, so no flag carries over from an earlier tab.
					x.isNextMusic_ = true;
					break;
				}
			}
		}

		/// <summary>
		/// 楽曲リストを作成する.
		/// </summary>
		private void SetMusicList (PlayType tabType = PlayType.Normal)
		{
			// Emptied before the tab check, so an unknown tab leaves the list empty and also skips
			// the scroll view update.
			list_.Clear ();
			// All date checks in this method use this one time: the open date is inclusive and the
			// close date is exclusive.
			DateTime CurrentDate = Singleton<DataManager>.Instance.GetGameTime ();

			// 通常
			if (tabType == PlayType.Normal) {
				DataManager.MasterData.MasterMusic.ForEach (masterMusic => {
					if(masterMusic.Type == 1 && masterMusic.Open_date <= CurrentDate && CurrentDate < masterMusic.Close_date){
						list_.Add(new MusicInformationStatus( masterMusic ));
					}
				});
				
				// Each OrderBy is a stable sort over the previous one, so the last key is the
				// primary one: locked songs first, then by required level, then by ID. Unlocked ID
				// 5 at level 3, locked ID 2 at level 10 and unlocked ID 1 at level 3 give the
				// order 2, 1, 5.
				var newMusicListSortOrder = list_.OrderBy(status => status.MusicId_)
					.OrderBy(status => GetSortParameter(status.MusicId_))
					.OrderBy(status => GetSortReleaseNormalMusic(status.MusicId_));

				// The query runs lazily over list_, so it is copied out before list_ is replaced.
				List<MusicInformationStatus> arrangedMusicInformationStatusList = new List<MusicInformationStatus>();
				foreach(MusicInformationStatus status in newMusicListSortOrder)
				{
					arrangedMusicInformationStatusList.Add(status);
				}

				list_ = arrangedMusicInformationStatusList;
				SearchNextMusic ((PlayType)tabType);
			} else if(tabType == PlayType.Daily){
				//デイリー
				List<int> numList = new List<int>();
				// Daily songs come from the player's daily stage list and then from the login
				// response's stage list. numList keeps each ID once across both sources, and the
				// first occurrence wins.
				foreach (var playerData in DataManager.PlayerData.DailyStageList) {
					//MasterMusicがデイリーかそうかでないか判定。
					if(playerData.MasterMusic.Type != 2){
						continue;
					}

					//現在日時から、楽曲の展開日時判定。
					if(!CheckDailyMusciRelease(playerData.MasterMusic.Music_id, CurrentDate)){
						continue;
					}

					if(CheckMusicId(numList, playerData.MasterMusic.Music_id)){
						continue;
					}

					numList.Add(playerData.MasterMusic.Music_id);
					list_.Add (new MusicInformationStatus (playerData.MasterMusic));
				}

				//スキップした楽曲をResponseのStageListから取得
				foreach(StageInfo stageInfo in DataManager.ResponseHomeLogin.StageList){
					// If no master entry matches, the type check below reads this
					// default-constructed MasterMusic.
					MasterMusic masterMusic = new MasterMusic();
					foreach(MasterMusic m in DataManager.MasterData.MasterMusic) {
						if(stageInfo.MusicId == m.Music_id) {
							masterMusic = m;
							break;
						}
					}

					if(masterMusic.Type != 2) {
						continue;
					}

					//現在日時から、楽曲の展開日時判定。
					if(!CheckDailyMusciRelease(stageInfo.MusicId, CurrentDate))
					{
						continue;
					}
					
					if(CheckMusicId(numList, masterMusic.Music_id))
					{
						continue;
					}

					numList.Add(masterMusic.Music_id);
					list_.Add(new MusicInformationStatus(masterMusic));
				}

				// 楽曲IDを元にソート
				list_.Sort((a ,b) => a.MusicId_ - b.MusicId_);
			} else if(tabType == PlayType.Special){
				DataManager.MasterData.MasterMusic.ForEach (masterMusic => {
					// Special songs need type 20, an open window and at least one opened mission
					// of type 18 whose ID equals the music ID. The break keeps one row per song
					// even when several missions match.
					if(masterMusic.Type == 20 && masterMusic.Open_date <= CurrentDate && CurrentDate < masterMusic.Close_date){
						foreach(var masterMission in DataManager.MasterData.MasterMission){
							if(masterMission.Type == 18 &&
							   masterMission.Id == masterMusic.Music_id &&
							   masterMission.Open_date <= CurrentDate)
							{
								list_.Add(new MusicInformationStatus(masterMusic));
		                        break;
							}
						}
					}
				});
				// Uses the same stable-sort chain as the normal tab: locked songs first, then by
				// required total score, then by ID.
				var newMusicListSortOrder = list_.OrderBy(status => status.MusicId_)
					.OrderBy(status => GetSpecialMusicReleasePoint(status.MusicId_))
					.OrderBy(status => GetSortReleaseSpecialMusic(status.MusicId_));
				
				List<MusicInformationStatus> arrangedMusicInformationStatusList = new List<MusicInformationStatus>();
				foreach(MusicInformationStatus status in newMusicListSortOrder)
				{
					arrangedMusicInformationStatusList.Add(status);
				}
				
				list_ = arrangedMusicInformationStatusList;
				SearchNextMusic ((PlayType)tabType);
			} else {
				Log.Debug ("Tab Number is wrong.");
				return;
			}
			// ToList hands over a new list, so later changes to list_ do not alter the one the
			// scroll view received.
			this.scrollView_.PanelActivate (list_.ToList (), 0, false);	
		}

		/// <summary>
		/// 展開日時の判定処理. 
		/// </summary>
		/// <param name="musicId">楽曲ID.</param>
		/// <param name="CurrentDate">現在の時刻.</param>
		private bool CheckDailyMusciRelease(int musicId, DateTime CurrentDate) {
			foreach(MasterMusic music in DataManager.MasterData.MasterMusic){
				// Returns true at the first entry with this ID that is open at the given time.
				if (musicId == music.Music_id && music.Open_date <= CurrentDate && CurrentDate < music.Close_date) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// デイリーが過去のやつとかぶってるか調べる.
		/// </summary>
		/// <returns><c>true</c>, if music identifier was checked, <c>false</c> otherwise.</returns>
		/// <param name="numList">Number list.</param>
		/// <param name="musicId">Music identifier.</param>
		private bool CheckMusicId(List<int> numList, int musicId) {
			foreach(int num in numList) {
				if(num == musicId) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ダイアログを開く.
		/// </summary>
		private void OpenMusicListFirstDialog ()
		{
			// The same key pair goes to IsNew and AddHistory, so the dialog shows only once;
			// changing one without the other would show it on every visit.
			if (BrowseUtility.IsNew (22, Browse.FirstPopup)) {
				Dialog.MusicListFirstDialog dialog = Dialog.DialogsManager.CreateDialog<Dialog.BaseDialog> (
						 "Prefab/Dialog/Dialogs/MusicListFirstDialog",
						 gameObject
					 ) as Dialog.MusicListFirstDialog;

				dialog.Initialize (null, null);
				dialog.OpenDialog (dialog.StartPopUpAnimation, null, true);
				// The history is written as soon as the dialog opens, not when it closes.
				BrowseUtility.AddHistory (22, Browse.FirstPopup);
			}
		}
	}
}
