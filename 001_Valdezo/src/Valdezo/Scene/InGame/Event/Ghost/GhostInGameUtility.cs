/*
 * Static helpers for the score-ghost event. ConvertToGhostPlayData turns a recorded GhostData into
 * one time-sorted list of GhostPlayData events: note hits, combo milestones at multiples of 10,
 * skills with state 0 and blow entries with state 1. It runs four per-kind collectors and merges
 * their output. The card dictionary is static state filled at the start of a conversion and
 * cleared at its end, so the skill collector must run inside that window.
 * SendEventGhostGameOverRequest is a coroutine that posts the game-over request and suspends until
 * the HTTP client is done and a response object is stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Utility;
using GameManager = Valdezo.Scene.GameManager;

namespace Valdezo.Scene.InGame.Event.Ghost
{

	public static class GhostInGameUtility 
	{
		/// <summary>
		/// Sent as the GameOver field of every game-over request built below.
		/// </summary>
		public const int RequestEventGhostGameoverID = 1;

		/// <summary>
		/// ボタン種別と結びつけたカード情報
		/// </summary>
		private static Dictionary<ButtonType, CardInfo> cardInfoDic_;

		/// <summary>
		/// プレイヤースコアゲージの配色
		/// </summary>
		public static Color PlayerScoreGaugeColor = new Color (0.9882353f, 0.21568628f, 0.57254905f);

		/// <summary>
		/// ゴーストスコアゲージの配色
		/// </summary>
		public static Color GhostScoreGaugeColor = new Color (0.101960786f, 0.5568628f, 0.9882353f);

		/// <summary>
		/// スコアゴーストの終了通信を行う
		/// </summary>
		/// <returns>The execute even t_ gho s_.</returns>
		/// <param name="eventId">Request event identifier.</param>
		public static IEnumerator SendEventGhostGameOverRequest (int eventId)
		{
			// Apiを使用するためにactive状態にする
			CommonUI.CommonUIManager.Instance_.gameObject.SetActive (true);

			// A new request is built on each call, and only the event id changes between calls.
			RequestEventGhostGameover request = new RequestEventGhostGameover ();
			request.EventId = eventId;
			request.GameOver = RequestEventGhostGameoverID;

			// responseを空にしておく
			Valdezo.Data.DataManager.ResponseEventGhostGameover = null;
			// The response slot was cleared just before the call, so a stale response from an
			// earlier request cannot end the wait below.
			Singleton<ApiManager>.Instance.EventGhostGameover (request, null);

			// 受信が終わるまで待つ
			while (!Singleton<Valdezo.Network.ValdezoHttpClientManager>.Instance.IsDone) {
				yield return null;
			}
			// Both conditions are needed, because the client finishing does not by itself mean the
			// response has been stored; the coroutine stays suspended, one frame at a time, until
			// both hold.
			while (null == Valdezo.Data.DataManager.ResponseEventGhostGameover) {
				yield return null;
			}

			// ローディングを閉じる
			CommonUI.CommonUIManager.Instance_.PopUp_.Deactivate ();
			// The UI object is switched off again, undoing the activation made at the start.
			CommonUI.CommonUIManager.Instance_.gameObject.SetActive (false);
		}

		/// <summary>
		/// ゴーストデータをゴーストプレイデータに変換
		/// </summary>
		/// <returns>The ghost play data.</returns>
		/// <param name="ghostData">Ghost data.</param>
		public static List<GhostPlayData> ConvertToGhostPlayData (GhostData ghostData)
		{
			// idと結びつけたカード情報
			cardInfoDic_ = new Dictionary<ButtonType, CardInfo> ();
			// Add throws on a duplicate key, so each ButtonType goes in once; a null card info is
			// still stored, and later makes that button's skill score 0.
			cardInfoDic_.Add (ButtonType.Girl1, ghostData.girl1CardInfo);
			cardInfoDic_.Add (ButtonType.Girl2, ghostData.girl2CardInfo);
			cardInfoDic_.Add (ButtonType.Girl3, ghostData.girl3CardInfo);
			cardInfoDic_.Add (ButtonType.GirlLeader, ghostData.girlLeaderCardInfo);
			cardInfoDic_.Add (ButtonType.GirlGuest, ghostData.girlGuestCardInfo);
			cardInfoDic_.Add (ButtonType.Girl4, ghostData.girl4CardInfo);
			cardInfoDic_.Add (ButtonType.Girl5, ghostData.girl5CardInfo);
			cardInfoDic_.Add (ButtonType.Girl6, ghostData.girl6CardInfo);

			// ノーツ全てをまとめる
			List<NoteGhostData> noteList = new List<NoteGhostData>();
			// The order is normal, long-front, long-after, and GetReachComboInfo keeps the first
			// note per milestone in this list order, which need not be the earliest by soundSec.
			noteList.AddRange (ghostData.normalNoteList);
			noteList.AddRange (ghostData.longFlontNoteList);
			noteList.AddRange (ghostData.longAfterNoteList);

			// プレイデータを作り始める
			List<GhostPlayData> ghostPlayDataList = new List<GhostPlayData>();

			// ノーツ実行系のデータを集約する
			ghostPlayDataList.AddRange (GetExecNoteInfo (noteList));

			// コンボリーチ系のデータを集約する
			ghostPlayDataList.AddRange (GetReachComboInfo (noteList));

			// スキル情報
			ghostPlayDataList.AddRange (GetRunSkillInfo (ghostData.skillList));

			// お霊力の吹き出し情報
			ghostPlayDataList.AddRange (GetRunBlowInfo (ghostData.blowList));

			// 秒数順にソート
			ghostPlayDataList.Sort ((GhostPlayData d0, GhostPlayData d1) => {
				// List.Sort is not stable, so events with equal seconds, such as a note and the
				// combo milestone it reaches, may come out in either relative order.
				return d0.second_.CompareTo (d1.second_);
			});

			// The dictionary lives only for one conversion; GetRunSkillInfo above is the only
			// reader and has already run by this point.
			cardInfoDic_.Clear ();
			cardInfoDic_ = null;

			return ghostPlayDataList;
		}

		/// <summary>
		/// 通常ノーツ実行情報を取得する
		/// ゴーストプレイデータの形式で返す
		/// </summary>
		/// <returns>The normal note info.</returns>
		/// <param name="noteList">Note list.</param>
		private static List<GhostPlayData> GetExecNoteInfo(List<NoteGhostData> noteList){
			// Every note becomes one ExecNote event carrying its time, running combo and added
			// score, with no filtering.
			List<GhostPlayData> executedInfo = new List<GhostPlayData>();
			foreach (var note in noteList) {
				GhostPlayData ghostPlayData = new GhostPlayData ();
				ghostPlayData.second_ = note.soundSec;
				ghostPlayData.currentCombo_ = note.currentCombo;
				ghostPlayData.addScore_ = note.addScore;
				ghostPlayData.eventType_ = GhostPlayData.EventType.ExecNote;
				executedInfo.Add (ghostPlayData);
			}
			return executedInfo;
		}

		/// <summary>
		/// リーチコンボになった瞬間に対応するノーツ情報を取得する
		/// </summary>
		/// <returns>The reach combo info.</returns>
		/// <param name="noteList">Note list.</param>
		private static List<GhostPlayData> GetReachComboInfo(List<NoteGhostData> noteList){
			// コンボノーツを取得する
			var alreadyExecComboList = new HashSet<int> ();
			var comboInfoList = new List<GhostPlayData> ();
			foreach (var info in noteList) {
				// Only positive multiples of 10 count: combos 10, 20 and 30 pass, while 0 and 15
				// are skipped.
				if (info.currentCombo == 0 || 
					0 != info.currentCombo % 10) {
					continue;
				}
				// The HashSet keeps one event per milestone, so if two notes both report combo 20,
				// only the first in list order produces an event.
				if (alreadyExecComboList.Contains (info.currentCombo)) {
					continue;
				}
				alreadyExecComboList.Add (info.currentCombo);
				GhostPlayData ghostPlayData = new GhostPlayData ();
				ghostPlayData.second_ = info.soundSec;
				ghostPlayData.currentCombo_ = info.currentCombo;
				// Milestone events add no score, because the same note's ExecNote event already
				// carries it.
				ghostPlayData.addScore_ = 0;
				ghostPlayData.eventType_ = GhostPlayData.EventType.ReachCombo;
				comboInfoList.Add (ghostPlayData);
			}
			return comboInfoList;
		}

		/// <summary>
		/// 実行したスキル情報を返す
		/// </summary>
		/// <returns>The run skill info.</returns>
		/// <param name="skillList">Skill list.</param>
		private static List<GhostPlayData> GetRunSkillInfo(List<SkillGhostData> skillList){
			// スキル発動情報を取得する
			var skillInfoList = new List<GhostPlayData> ();
			// Only entries with state 0 become RunSkill events, each with zero combo.
			foreach (var skill in skillList) {
				// 発動済みじゃない場合はスキップ
				if (skill.state != 0) {
					continue;
				}
				GhostPlayData ghostPlayData = new GhostPlayData();
				ghostPlayData.second_ = skill.soundSec;
				ghostPlayData.currentCombo_ = 0;
				// The score comes from the card bound to the skill's button, so cardInfoDic_ must
				// already be filled by ConvertToGhostPlayData.
				ghostPlayData.addScore_ = GetAddScoreByCardSkill (skill.buttonType);
				ghostPlayData.eventType_ = GhostPlayData.EventType.RunSkill;
				skillInfoList.Add (ghostPlayData);
			}
			return skillInfoList;
		}

		/// <summary>
		/// 実行したお霊力の吹き出し情報を返す
		/// </summary>
		/// <returns>The run blow info.</returns>
		/// <param name="blowList">Blow list.</param>
		private static List<GhostPlayData> GetRunBlowInfo(List<BlowGhostData> blowList){
			var blowInfoList = new List<GhostPlayData> ();
			// Only entries with state 1 become RunBlow events, and they carry their time alone,
			// with zero combo and zero score.
			foreach (var info in blowList) {
				// 対象じゃない場合はスキップ
				if (info.state != 1) {
					continue;
				}
				GhostPlayData ghostPlayData = new GhostPlayData();
				ghostPlayData.second_ = info.soundSec;
				ghostPlayData.currentCombo_ = 0;
				ghostPlayData.addScore_ = 0;
				ghostPlayData.eventType_ = GhostPlayData.EventType.RunBlow;
				blowInfoList.Add (ghostPlayData);
			}
			return blowInfoList;
		}

		/// <summary>
		/// カードスキルからスコア加算量を取得する
		/// </summary>
		/// <returns>The score by card skill.</returns>
		/// <param name="buttonTypeId">Button type identifier.</param>
		private static int GetAddScoreByCardSkill(int buttonTypeId){
			// Each failed step below returns 0 rather than throwing, so a missing card or master
			// row just adds no score.
			var type = (ButtonType)buttonTypeId;
			if (ButtonManagerBase.GetButtonCategory (type) != ButtonCategory.Girl) {
				return 0;
			}

			// カード情報を取得する
			CardInfo cardInfo = null;
			cardInfoDic_.TryGetValue (type, out cardInfo);
			if (null == cardInfo) {
				return 0;
			}
			// The lookup runs as a chain: the card id gives the card skill master, then its normal
			// skill id plus the card's skill level give the level-specific normal skill row.
			MasterCardSkill masterData = FindData.GetMasterCardSkill (cardInfo.CardId);
			if (null == masterData) {
				return 0;
			}

			// 通常スキル情報を取得する
			int normalSkillId = masterData.Normal_skill_id;
			int normalSkillLevel = cardInfo.NormalSkillLevel;
			MasterNormalSkill masterNormalSkillData = FindData.GetMasterNormalSkill (normalSkillId, normalSkillLevel);
			if (null == masterNormalSkillData) {
				return 0;
			}

			// 上がるスキルがスコアアップスキルの時だけスコア加算量を返す
			var cardSkillType = (CardSkillType)masterNormalSkillData.Type_id;
			// Only ScoreUp skills add score, and their Type_value is returned as is; for example,
			// a row with Type_value 300 gives 300.
			if(cardSkillType != CardSkillType.ScoreUp){
				return 0;
			}
			return masterNormalSkillData.Type_value;
		}
	}
}
