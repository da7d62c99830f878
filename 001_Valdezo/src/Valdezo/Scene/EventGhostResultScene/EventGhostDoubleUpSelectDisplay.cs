/*
 * Runs a timed choice screen shown after a ghost event trial. The player either abstains and banks
 * the total with a bonus, or spends LP to go on to the next trial. SetViews fills the labels from
 * the stored event-music and event-top responses, creates the countdown coroutine and builds a
 * paused pulse tween. OnActivateComplete then starts the avatar script and the countdown. The
 * coroutine and tween are shared by the start, stop and restart helpers, so SetViews must run
 * before any of them. A timeout or the abstain button posts the result, while the next-stage
 * button checks LP first and may show a recovery or stone popup.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;
using Valdezo.EventScript;
using Valdezo.Scene.CommonUI;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.EventScene;
using Valdezo.Scene.DanceScene.StageObject;
using System.Linq;
using Valdezo.Scene.Common.UI.ProgressBar;

namespace Valdezo.Scene.EventGhostResultScene
{
	/// <summary>
	/// 幽霊イベント結果（ダブルアップ選択）
	/// </summary>
	public class EventGhostDoubleUpSelectDisplay : DisplayBase
	{
		// カウントダウン強調演出を開始する残り秒数
		private const int countDownHurryUpSecond = 5;

		// 第1試練後のダブルアップ用アバタースクリプトID
		private const int FirstDoubleUpScriptId = 7;
		// 第2試練後のダブルアップ用アバタースクリプトID
		private const int SecondDoubleUpScriptId = 8;

		[SerializeField] UILabel totalPointLabel;
		[SerializeField] UISprite countDownCircleSprite;
		[SerializeField] UILabel countDownNumLabel;
		[SerializeField] UILabel abstainBonusNumLabel;
		[SerializeField] UILabel abstainTotalPointLabel;
		[SerializeField] UnityEngine.GameObject nextStageSecond;
		[SerializeField] UnityEngine.GameObject nextStageFinal;
		[SerializeField] UILabel nextStageNameLabel;
		[SerializeField] UILabel nextStageBonumsNumLabel;
		[SerializeField] UILabel nextStageBonumsLossNumLabel;
		[SerializeField] UnityEngine.GameObject playerHPBarPrefab;
		[SerializeField] Transform playerHPBarParent;
		/// <summary>
		/// Set from difficultyMensHeartIcon, indexed directly by the music's difficulty value;
		/// index 0 holds null.
		/// </summary>
		[SerializeField] UISprite challengeDifficultySprite;
		[SerializeField] UILabel consumptionNumLabel;

		// ゲーム難易度のアイコン
		private List<string> difficultyMensHeartIcon = new List<string>()
		{
			null,
			"sprite/Avatar_MensHeart_DifficultyIconE",
			"sprite/Avatar_MensHeart_DifficultyIconN",
			"sprite/Avatar_MensHeart_DifficultyIconH",
			"sprite/Avatar_MensHeart_DifficultyIconEX"
		};

		// タイマー数値
		private int countDownOriginNumber;

		// プレイヤーステータス
		private PlayerStatusBar playerStatusBar;

		// timer
		private IEnumerator countDownTimerCoroutine;

		// アバターID
		private int avatarScriptId;

		// タイマー数値演出
		private DG.Tweening.Sequence countDownTween;


		protected override GameManager.Displays Displays_
		{
			get { return GameManager.Displays.EventGhostDoubleUpSelect; }
		}


		/// <summary>
		/// Views are built while activation starts, so the coroutine, tween and avatar script id
		/// already exist when OnActivateComplete uses them.
		/// </summary>
		public override IEnumerator OnActivateStart()
		{
			SetViews();
			yield break;
		}


		public override IEnumerator OnActivateComplete()
		{
			// The avatar script is started first, then the countdown.
			SetAvatar();
			StartCountDown();
			yield break;
		}


		public override IEnumerator OnDeactivateStart()
		{
			// StopCountDown pauses the tween and halts the coroutine; the tween is then killed so
			// it does not outlive the display.
			StopCountDown();
			if (countDownTween != null)
			{
				countDownTween.Kill();
			}
			yield break;
		}


		public override IEnumerator OnDeactivateComplete()
		{
			yield break;
		}


		/// <summary>
		/// Views
		/// </summary>
		private void SetViews()
		{
			// 背景
			SetBackGround();

			// Player_HPバーを生成する
			UnityEngine.GameObject playerStatusObject = Instantiate(playerHPBarPrefab, Vector3.zero, Quaternion.identity) as UnityEngine.GameObject;
			Transform playerStatusTransform = playerStatusObject.transform;
			// SetParent keeps the world position by default, so the local position and scale are
			// reset next to seat the bar at the parent's origin at unit size.
			playerStatusTransform.SetParent(playerHPBarParent);
			playerStatusTransform.localPosition = Vector3.zero;
			playerStatusTransform.localScale = Vector3.one;
			this.playerStatusBar = playerStatusObject.GetComponent<PlayerStatusBar>();
			// 時間表示を非表示にする
			this.playerStatusBar.SetTimerView(false);
			// The timer view is hidden before Initialize runs.
			this.playerStatusBar.Initialize();

			// 合計ポイント
			int totalPoint = DataManager.ResponseStageClose.EventTotalPoint;
			totalPointLabel.text = totalPoint.ToString();


			// 選曲を棄権した場合のボーナス
			ValdezoEventChallengeMaster abstainChallengeMaster = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengeMaster.Find(challengeMaster =>
				challengeMaster.Difficulty == DataManager.ResponseEventGhostGeteventmusic.ValdezoEventMusic.Difficulty &&
				challengeMaster.ChallengeId == DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengePlayer.ChallengeId);
			// The bonus row is matched on both the current music difficulty and the current
			// challenge id.
			abstainBonusNumLabel.text = abstainChallengeMaster.BonusRate.ToString();
			// BonusRate is a percentage added on top of the total: with BonusRate 20 and
			// totalPoint 1000, (20+100)/100*1000 = 1200.
			float abstainBonus = (abstainChallengeMaster.BonusRate + 100f) / 100f * totalPoint;
			// Halves round away from zero, so 1234.5 is shown as 1235.
			abstainTotalPointLabel.text = Math.Round(abstainBonus, 0, MidpointRounding.AwayFromZero).ToString();

			// タイマー
			countDownCircleSprite.fillAmount = 0f;
			countDownOriginNumber = abstainChallengeMaster.CountDownTime;
			countDownNumLabel.text = countDownOriginNumber.ToString();
			// The enumerator is created once and stored. Starting it again after StopCoroutine
			// resumes the same enumerator, so the count continues where it paused instead of
			// resetting.
			countDownTimerCoroutine = CountDownTimer();


			// 次のステージ
			ValdezoEventChallengeMaster nextChallengeMaster = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengeMaster.Find(challengeMaster =>
				challengeMaster.Difficulty == DataManager.ResponseEventGhostGeteventmusic.ValdezoEventMusic.Difficulty &&
				challengeMaster.ChallengeId == DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengePlayer.ChallengeId + 1);

			// ChallengeId 1 shows the second-trial banner and 2 shows the final banner. Any other
			// value leaves both objects in their scene state.
			if (DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengePlayer.ChallengeId == 1)
			{
				// 第2試練へ
				nextStageSecond.SetActive(true);
				nextStageFinal.SetActive(false);
			}
			else if (DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengePlayer.ChallengeId == 2)
			{
				// 最終試練へ
				nextStageSecond.SetActive(false);
				nextStageFinal.SetActive(true);
			}
			// nextChallengeMaster is the row with the same difficulty and the next challenge id.
			nextStageNameLabel.text = nextChallengeMaster.StageTitle;
			nextStageBonumsNumLabel.text = nextChallengeMaster.BonusRate.ToString();
			// The loss rate is inserted into the localized template.
			nextStageBonumsLossNumLabel.text = string.Format(Localization.Get("Ghost_Event_BonusLoss"), nextChallengeMaster.BonusRateLoss.ToString());

			// ゲーム難易度
			challengeDifficultySprite.spriteName = difficultyMensHeartIcon[DataManager.ResponseEventGhostGeteventmusic.ValdezoEventMusic.Difficulty];

			// 必要LP
			ValdezoEventNeedLpList needLpList = DataManager.ResponseEventGhostGeteventtop.ValdezoEventNeedLpList.Find( NeedLpList => NeedLpList.EventId == DataManager.ResponseEventGhostGeteventmusic.ValdezoEvent.Id && NeedLpList.Difficulty == DataManager.ResponseEventGhostGeteventmusic.ValdezoEventMusic.Difficulty );
			// Without a matching LP row the label keeps whatever text it already had.
			if (needLpList != null)
			{
				consumptionNumLabel.text = needLpList.NeedLp.ToString();
			}

			// アバター
			if (((EventGhostInfo)DataManager.PlayerData.EventInfo).ChallengeId == 1)
			{
				// The script id comes from the player's event info, not from the event-music
				// response. For ids other than 1 or 2 it stays at its previous value.
				avatarScriptId = FirstDoubleUpScriptId;
			}
			else if (((EventGhostInfo)DataManager.PlayerData.EventInfo).ChallengeId == 2)
			{
				avatarScriptId = SecondDoubleUpScriptId;
			}

			// タイマー数値演出
			countDownTween = DOTween.Sequence();
			// Over one second the label grows to 3x its scale and fades to zero alpha. OnComplete
			// rewinds it to the start. The sequence stays paused until UpdateCountDown plays it.
			countDownTween
				.Append(
					countDownNumLabel.transform.DOScale(new Vector3(3f, 3f, 1f), 1f))
				.Join(
					DOTween.ToAlpha(
						() => countDownNumLabel.color,
						x => countDownNumLabel.color = x,
						0f,
						1f))
				.OnComplete(() =>
				{
					countDownTween.Goto(0f);
				})
				.Pause();

		}

		/// <summary>
		/// アバターイベント
		/// </summary>
		private void SetAvatar()
		{
			// マーキー
			Marquee_.resetMarqueeFrame(
				new Vector4(
					(ManualHeightUtility.ValdezoDefaultManualWidth - 1740f) / 2f,
					ManualHeightUtility.ValdezoDefaultManualHeight - 112f,
					1740f,
					112f),
				new Vector3(0.75f, 0.2f, 0.8f),
				200f,
				1250f,
				Marquee.textType.Marquee,
				Marquee.textAline.Left,
				Marquee.actionType.Non,
				0,
				10,
				34);
			// The marquee frame is a 1740-wide strip, 112 high, centered horizontally at the top:
			// x = (manual width - 1740) / 2.
			Marquee_.setActivate(true);

			// 表示するアバターイベントセット
			int avatarId = FindData.GetPlayerAvatarInfo(DataManager.InGameResultData.PlayerAvatarId_).AvatarInfo.AvatarId;
			// Uses avatarScriptId chosen in SetViews, together with the avatar from the in-game
			// result data.
			Singleton<EventManager2>.Instance.StartScript(EventManager2.EventType.AvatarEvent, avatarId, avatarScriptId, null, GameManager.Displays.None);
		}


		/// <summary>
		/// The timer.
		/// </summary>
		private IEnumerator CountDownTimer()
		{
			// タイマー
			float countDownTimer_ = countDownOriginNumber;
			// cicleTimer_ accumulates frame time. Each time it reaches one second it resets to 0
			// and one whole second is taken off the count.
			float cicleTimerTerm_ = 1f;
			float cicleTimer_ = 0.0f;

			// With a CountDownTime of 10, ten ticks bring the count to 0, which ends the loop.
			while (countDownTimer_ > 0)
			{
				cicleTimer_ += Time.deltaTime;
				if (cicleTimer_ >= cicleTimerTerm_)
				{
					cicleTimer_ = 0f;
					countDownTimer_--;

					UpdateCountDown((int)countDownTimer_);
				}
				// cicleTimer_ runs from 0 to about 1 and resets on each tick, so the circle fills
				// once per second.
				countDownCircleSprite.fillAmount = cicleTimer_;
				yield return null;
			}

			// ギャップ
			yield return new WaitForSeconds(0.2f);

			// 棄権する
			GoToAbstain();
			// Reaching the end of the countdown counts as abstaining, the same as pressing the
			// button.
			yield break;
		}


		/// <summary>
		/// カウントダウン演出更新
		/// </summary>
		/// <param name="count">数字.</param>
		private void UpdateCountDown(int count)
		{
			countDownNumLabel.text = count.ToString();

			// At exactly 5 the label turns pink and stays pink for the remaining seconds.
			if (count == countDownHurryUpSecond)
			{
				countDownNumLabel.color = ValdezoColor.Thin_Pink;
			}

			if (count == 0)
			{
				// At 0 the pulse is rewound to its start so the last number stays at normal scale
				// and opacity.
				countDownTween.Goto(0f);
			}
			else if (count <= countDownHurryUpSecond)
			{
				// Each tick from 5 down to 1 starts the pulse over, or plays it if it was paused.
				if (countDownTween.IsPlaying())
				{
					countDownTween.Restart(true);
				}
				else
				{
					countDownTween.Play();
				}
			}
		}


		/// <summary>
		/// 棄権して結果を確定する
		/// </summary>
		private void GoToAbstain()
		{
			// The abstain request carries only the event id.
			var request = new RequestEventGhostResult();
			request.EventId = DataManager.PlayerData.EventInfo.EventId;

			Singleton<ApiManager>.Instance.EventGhostResult(request, () =>
			{
				// The display fades to the end screen only from the API callback.
				GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventGhostChallengeResultEnd, Color.black, true, null);
			});
		}


		/// <summary>
		/// 次のステージへ進む（必要LPチェック）
		/// </summary>
		private void GoToNextStage()
		{
			// 選択画面へのAPIリクエスト前に必要LPチェック
			ValdezoEventNeedLpList needLpList = DataManager.ResponseEventGhostGeteventtop.ValdezoEventNeedLpList.Find(NeedLpList => NeedLpList.EventId == DataManager.ResponseEventGhostGeteventmusic.ValdezoEvent.Id && NeedLpList.Difficulty == DataManager.ResponseEventGhostGeteventmusic.ValdezoEventMusic.Difficulty);

			// Without an LP row for this event and difficulty, the method returns with no request
			// and no dialog.
			if (needLpList == null)
			{
				return;
			}

			// プレイヤーLPが足りなければ
			if (DataManager.PlayerData.PlayerInfo.Lp < needLpList.NeedLp)
			{
				var stoneAmount = 0;
				// Config 200's Param is parsed as the stone count needed. A missing, empty or
				// non-numeric value makes the method return.
				MasterConfig masterConfig = FindData.GetMasterConfig(200);
				if (masterConfig == null)
				{
					return;
				}

				if (string.IsNullOrEmpty(masterConfig.Param))
				{
					return;
				}

				if (!int.TryParse(masterConfig.Param, out stoneAmount))
				{
					return;
				}

				// 石がなければあんないポップ
				if (DataManager.PlayerData.StoneInfo.StoneCount < stoneAmount)
				{
					var dialog = Dialog.DialogsManager.CreateDialog<Dialog.MusicPlay.MusicPlayNoHpNoStonePopup>(Dialog.MusicPlay.MusicPlayNoHpNoStonePopup.PREFAB_PATH);
					// Closing after a purchase runs GoToNextStage again, so the LP and stone
					// checks repeat. Cancelling resumes the paused countdown.
					dialog.SetPurchaseCloseComplete(() => GoToNextStage());
					dialog.SetCancelComplete(() => ReStartCountDown());
					dialog.OpenDialog(null, dialog._rewrite_stone, true);
				}
				// 石があればポップ
				else
				{
					var dialog = Dialog.DialogsManager.CreateDialog<Dialog.MusicPlay.MusicPlayNoHpPopup>(Dialog.MusicPlay.MusicPlayNoHpPopup.PREFAB_PATH);
					// On successful healing the LP check is skipped and the next music is
					// requested directly. On healing start, this screen's own HP bar is updated.
					dialog.SetHealingComplete(() => ChoiceNextMusic());
					dialog.SetCancelComplete(() => ReStartCountDown());
					dialog.SetHealingStart(() => { PlayerStatusBar.UpdateLpAfterCompleteApi(PlayerStatusBar.ApiLpStatus.Recovery, playerStatusBar); });
					dialog.OpenDialog(null, dialog._rewrite_stone, true);
				}

			}
			else
			{
				// Enough LP goes straight to the music request with no dialog.
				ChoiceNextMusic();
			}
		}


		/// <summary>
		/// 曲選択画面へ遷移
		/// </summary>
		private void ChoiceNextMusic()
		{
			var request = new RequestEventGhostGeteventmusic();
			request.EventId = DataManager.PlayerData.EventInfo.EventId;
			// The next trial uses the same difficulty with the challenge id raised by one.
			request.Difficulty = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventMusic.Difficulty;
			request.ChallengeId = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengePlayer.ChallengeId + 1;

			Singleton<ApiManager>.Instance.EventGhostGeteventmusic(request, () =>
			{
				//取得した曲情報を格納
				int decidedMusicId = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventMusic.MusicId;
				MasterEventMusic masterEventMusic = DataManager.MasterData.MasterEventMusic.Find(obj => obj.Event_id == DataManager.PlayerData.EventInfo.EventId && obj.Music_id == decidedMusicId);

				// If no master event music matches, no transition happens, but the LP update below
				// still runs.
				if (masterEventMusic != null)
				{
					DataManager.InGamePrepareData.PlayType_ = Utility.PlayType.Event; //音楽再生で使用
					DataManager.InGamePrepareData.GameType_ = InGame.GameType.NormalPlay;
					DataManager.InGamePrepareData.EventId_ = DataManager.PlayerData.EventInfo.EventId;
					DataManager.InGamePrepareData.MusicId_ = masterEventMusic.Music_id;
					DataManager.InGamePrepareData.InGameType_ = Utility.InGameType.Ghost;
					DataManager.InGamePrepareData.Difficulty_ = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventMusic.Difficulty;
					StageManager.music_resource_id_ = masterEventMusic.Music_recouce_id;

					GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventGhostShowChallengeStage, Color.black, false, null);
				}

				// The consumed LP is shown on the common header's bar rather than on this screen's
				// bar.
				PlayerStatusBar.UpdateLpAfterCompleteApi(PlayerStatusBar.ApiLpStatus.Consume, CommonUIManager.Instance_.UserStatusHeader_.HpBar_);
			});
		}


		/// <summary>
		/// Start the count down.
		/// </summary>
		private void StartCountDown()
		{
			StartCoroutine(countDownTimerCoroutine);
		}


		/// <summary>
		/// Stops the count down.
		/// </summary>
		private void StopCountDown()
		{
			// The tween is paused only if it is mid-pulse.
			if (countDownTween.IsPlaying())
			{
				countDownTween.Pause();
			}
			StopCoroutine(countDownTimerCoroutine);
		}


		/// <summary>
		/// 停止していたカウントダウンを再開する
		/// </summary>
		private void ReStartCountDown()
		{
			// A nonzero elapsed time means a pulse was interrupted, so it resumes. At 0 it stays
			// paused until the next tick.
			if (countDownTween.Elapsed(true) != 0f)
			{
				countDownTween.Play();
			}
			StartCoroutine(countDownTimerCoroutine);
		}


		/// <summary>
		/// 背景をセットする
		/// </summary>
		private void SetBackGround()
		{
			// topFileName stays 0 when no master event matches; otherwise Top_file_name is parsed
			// as an integer id.
			int topFileName = 0;
			MasterEvent masterEvent = DataManager.MasterData.MasterEvent.Find(master => master.Id == DataManager.PlayerData.EventInfo.EventId);
			if (masterEvent != null)
			{
				topFileName = int.Parse(masterEvent.Top_file_name);
			}

			Background_.SetById(topFileName, false);

			// ぼかす
			Background_.ChangeBlur(true);
		}


		/// <summary>
		/// 棄権するButton押したときの処理
		/// </summary>
		public void OnTouchButtonAbstain()
		{
			// The countdown is stopped before abstaining so the coroutine cannot reach GoToAbstain
			// a second time.
			MainSoundManager.Instance_.PlaySE(SeConst.Cancel);
			StopCountDown();
			GoToAbstain();
		}


		/// <summary>
		/// 選曲するButton押したときの処理
		/// </summary>
		public void OnTouchButtonNextStage()
		{
			// The countdown is stopped while LP is checked; a popup cancel restarts it through
			// ReStartCountDown.
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			StopCountDown();
			GoToNextStage();
		}


		/// <summary>
		/// アプリケーション非アクティブ
		/// </summary>
		/// <param name="pauseStatus"> アクティブ非アクティブ状態</param>
		public void OnApplicationPause(bool pauseStatus)
		{
			// Pause events are ignored unless this display is the current one.
			if (GameManager.Instance_.CurrentDisplay_ != GameManager.Displays.EventGhostDoubleUpSelect)
			{
				return;
			}

			// 非アクティブ
			if (pauseStatus)
			{
				// タイマーがONの場合
				if (EventUtility.IsTimerEnable())
				{
					// バックグラウンドタイマー停止
					EventUtility.BackGroundTimer.OnPause();
				}
			}
			// アクティブ
			else
			{
				// タイマーがONの場合
				if (EventUtility.IsTimerEnable())
				{
					// バックグラウンドタイマー再開
					EventUtility.BackGroundTimer.OnRestart();
				}
			}
		}
	}

}
