/*
 * Drives the first result screen after a stage: Init copies the stage-close response and the
 * in-game hit counts into fields and resets the widgets, then Update runs a frame-counted state
 * machine. That machine opens any new-music reward popups, reveals the rank icon, counts up score,
 * combo, mirror rate and hit counts with sound effects, and finally waits for a tap.
 * OnActivateStart calls Init, and OnActivateComplete then sets state to init and starts the event
 * timer; timer expiry or deactivation forces the end state. A click during the count-up jumps to
 * wait, which snaps every value and animation to its final form, and TransitionDisplay then picks
 * the next display from the play type and event type.
 */
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.InGame;
using Valdezo.EventScript;
using JsonFx.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;
using Valdezo.Dialog;
using Valdezo.Scene;
using Valdezo.Scene.Review;
using Valdezo.Avatar;
using Valdezo.Dialog.ResultInGame;
using Valdezo.Scene.EventScene;
using Valdezo.Scene.InGame.Sound;
using Valdezo.Scene.MusicSelect;
using Valdezo.Scene.tutorial;
using Valdezo.Data;

namespace Valdezo.Scene
{
	namespace GameResult
	{
		public class ResultDisplay1 : DisplayBase
		{
			private const string percentStr = "%";
			/// <summary>
			/// Trigger name fired on every result animator to start its reveal animation.
			/// </summary>
			private static readonly string TRIGGER = "New Trigger";
			/// <summary>
			/// State name used with Animator.Play and a normalized time near 1 to show an animation
			/// already finished when the sequence is skipped.
			/// </summary>
			private static readonly string ANIM_STATE = "New State";

			public const int ResultDisplayAvaterOffset = -800;

			[SerializeField] private GameObject stageClearLabelObj;
			[SerializeField] private GameObject[] clearRankIconObj;
			[SerializeField] private Animator clearRankIconAnim;
			[SerializeField] private ParticleSystem clearRankSSFXParticle;
			[SerializeField] private GameObject clearRankObj_;
			[SerializeField] private GameObject playScoreNumObj;
			[SerializeField] private GameObject latestBestScoreNumObj;
			[SerializeField] private UIWidget latestBestScoreObj;
			private Animator latestBestScoreNumAnim;
			[SerializeField] private GameObject newRecordIconObj;
			private Animator newRecordIconAnim;

			[SerializeField] private GameObject perfectNumObj;
			[SerializeField] private GameObject greatNumObj;
			[SerializeField] private GameObject goodNumObj;
			[SerializeField] private GameObject badNumObj;
			[SerializeField] private GameObject missNumObj;

			[SerializeField] private GameObject playComboNumObj;
			[SerializeField] private GameObject latestBestComboNumObj;
			[SerializeField] private UIWidget latestBestComboObj;
			private Animator latestBestComboNumAnim;
			[SerializeField] private GameObject fullComboIconObj;
			private Animator fullComboIconAnim;

			[SerializeField] private GameObject mirrorComboRateNumObj;
			[SerializeField] private UIWidget mirrorComboRateObj;
			[SerializeField] private GameObject mirrorComboRatePercentObj;
			[SerializeField] private GameObject fullMirrorComboIconObj;
			[SerializeField] private Animator fullMirrorComboIconAnim;

			/// <summary>
			/// Update moves through these states in declaration order, and the code compares them
			/// with &lt; and &gt;, so reordering the members changes which frames get label
			/// refreshes, click-skipping and hit-count updates.
			/// </summary>
			private enum displayState
			{
				disable,
				init,
				ready,
				popup_special_music,
				popup_special_music_wait,
				rank_icon,
				score,
				score_wait,
				combo,
				combo_wait,
				combo_icon_wait,
				mirrorcombo_wait,
				mirrorcombo_icon_wait,
				wait,
				popup,
				popupwait,
				end,
				terminate,
			}
			private displayState state;
			/// <summary>
			/// Frame counter reused by each state for its own delay; each transition resets it,
			/// except that the reward-popup path hands 25 to rank_icon so that state waits only 25
			/// more frames instead of 50.
			/// </summary>
			private int stateCount;
			private int playScore;
			private int playCombo;
			/// <summary>
			/// Mirror rate in hundredths of a percent: it is shown divided by 100 with a "%" label,
			/// so 10000 is shown as 100 and counts as a full mirror combo.
			/// </summary>
			private int playMirrorRate;
			private int lastHighScore;
			private int lastHighCombo;

			private bool isHighScore;
			private bool isFullCombo;
			private bool isFullMirrorCombo;

			/// <summary>
			/// Count-up values for the hit labels, in the same Miss, Bad, Good, Great, Perfect
			/// order as playHitCount.
			/// </summary>
			private int[] current_hit = new int[5];
			private int[] playHitCount;

			/// <summary>
			/// Popup currently open, kept so that timer expiry or deactivation can close it.
			/// </summary>
			private BaseDialog nowOpenPopup;

			[SerializeField] private UILabel rankSSScoreNumLabel;
			[SerializeField] private GameObject rankSSProgressBarObj;


			private int targetSSScoreNum;
			private int targetSClearNum;

			private int currentBarScoreNum;
			private bool isRankSSGetSe;

			private LevelUpAndReleasePopupManager levelUpAndReleasePopUpManager_;
			/// <summary>
			/// Position in the reward list, so the popup loop can resume after each popup closes.
			/// </summary>
			private int anylist_index;

			private int current_score;
			private int current_combo;
			private int current_mirrorcombo;
			private int frame_count;

			/// <summary>
			/// Scales obj along X to current/target, with current first clamped to at most score,
			/// or replaced by score when negative, and returns the clamped value. Example: current
			/// 40000, score 80000, target 100000 gives an X scale of 0.4 and returns 40000. A zero
			/// target leaves the bar untouched and returns score, so callers see the bar as already
			/// complete.
			/// </summary>
			private int _setProgressBarWidth(GameObject obj, int current, int score, int target)
			{
				if (target == 0)
				{
					return score;
				}

				if (current < 0)
				{
					current = score;
				}
				else if (current > score)
				{
					current = score;
				}
				float ratio = (float)current / (float)target;
				// A score above the target would overflow the bar, so the scale stops at 1.
				if (ratio > 1.0f)
				{
					ratio = 1.0f;
				}
				obj.transform.localScale = new Vector3(ratio, obj.transform.localScale.y, obj.transform.localScale.z);
				return current;
			}
			//目標が設定されているプレイ種別か
			private bool HasGoalPlayType()
			{
				ResponseStageClose cRes = DataManager.ResponseStageClose;
				PlayType termType = (PlayType)cRes.PlayType;
				switch (termType)
				{
					//目標があるプレイ種別
					case PlayType.Normal:
					case PlayType.Daily:
					case PlayType.SoulNormal:
					case PlayType.SoulDaily:
					case PlayType.SoulSpecial:
					case PlayType.SoulTask:
					case PlayType.Special:
						return true;
					default:
						return false;
				}
			}

			/// <summary>
			/// Must run before Update leaves the disable state, since every later state reads the
			/// fields filled here.
			/// </summary>
			private void Init()
			{
				ResponseStageClose info = DataManager.ResponseStageClose;
				InGameResultData resultInGameData = DataManager.InGameResultData;



				anylist_index = 0;
				int scorerank = (int)ScoreRank.RankC;//暫定的にランクCにしておく
				if (info == null || resultInGameData == null)
				{
					Debug.Log.Debug("ResultDisplay1 info == null or data == null !!!");
				}

				if (info != null && resultInGameData != null)
				{
					scorerank = info.ScoreRank;
					playScore = info.PlayScore;
					playCombo = info.PlayCombo;
					playMirrorRate = info.PlayMirrorRate;
					lastHighScore = info.LastHighScore;
					lastHighCombo = info.LastHighCombo;
					// Index order is Miss, Bad, Good, Great, Perfect; the full-combo test and the
					// label writes in Update both depend on it.
					playHitCount = new int[]
					{
						resultInGameData.ResultMiss_,
						resultInGameData.ResultBad_,
						resultInGameData.ResultGood_,
						resultInGameData.ResultGreat_,
						resultInGameData.ResultPerfect_,
					};
					//マスターデータから目標を取得
					MasterStage musicStage = DataManager.MasterData.MasterStage.Find(obj => obj.Music_id == info.MusicId && obj.Difficulty == info.Difficulty);

					// Falls back to fixed targets when no master stage matches both the music id
					// and the difficulty.
					targetSSScoreNum = (musicStage != null) ? musicStage.Score_target_ss : 100000;
					targetSClearNum = (musicStage != null) ? musicStage.Clear_target_s : 1000;
					//プレイ種別により選曲ジャンルを変更
					var plyType = (PlayType)info.PlayType;
					// For these play types the chosen music is stored for the selection screen,
					// with the difficulty lowered by one unless it is already 0.
					switch (plyType)
					{
						//イベントデイリー、イベントスペシャル、任意
						case PlayType.Daily:
						case PlayType.Special:
						case PlayType.SoulDaily:
						case PlayType.SoulSpecial:
						case PlayType.SoulTask:
							MusicSelectScene.SetSelectedMusic(
								info.MusicId, (info.Difficulty == 0) ? 0 : (info.Difficulty - 1), plyType, true);
							break;
					}
				}
				else
				{
					// ダミーデータ
					scorerank = (int)ScoreRank.RankC;//暫定的にランクCにしておく
					// Placeholder values used only when either data source is null.
					playScore = 12345;
					playCombo = 12345;
					playMirrorRate = 10000;
					lastHighScore = 9999;
					lastHighCombo = 9999;
					playHitCount = new int[] { 999, 899, 799, 699, 599 };
					targetSSScoreNum = 999999;
				}
				isHighScore = playScore > lastHighScore;

				// Below the TutorialGetRenne tutorial step, no new-record badge is shown.
				if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialGetRenne)
				{
					isHighScore = false;
				}

				// Full combo requires zero Miss, Bad and Good and at least one Great or Perfect,
				// so a chart with no hits at all does not count.
				isFullCombo = (playHitCount[0] == 0 && playHitCount[1] == 0 && playHitCount[2] == 0 && playHitCount[3] + playHitCount[4] > 0);
				isFullMirrorCombo = (playMirrorRate == 10000);

				// The clamped rank only decides below whether the rank widget is visible; Update
				// reads the unclamped rank from the response again.
				scorerank = Mathf.Clamp(scorerank, (int)ScoreRank.RankD, (int)ScoreRank.RankS);

				for (int i = 0; i < clearRankIconObj.Length; ++i)
					clearRankIconObj[i].SetActive(false);

				if (scorerank == (int)ScoreRank.RankD)
				{
					// A RankD result hides the rank widget, and rank_icon later skips the spin
					// sound because of this alpha of zero.
					clearRankObj_.GetComponent<UIWidget>().alpha = 0.0f;
				}
				else
				{
					clearRankObj_.GetComponent<UIWidget>().alpha = 1.0f;
				}

				playScoreNumObj.GetComponent<UILabel>().text = string.Empty;
				if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialGetRenne)
				{
					latestBestScoreObj.alpha = 0.0f;
					latestBestScoreNumObj.GetComponent<UILabel>().enabled = false;
				}
				else
				{
					latestBestScoreObj.alpha = 1.0f;
					// The number stays hidden until the score state reveals it, while the
					// surrounding widget is already visible.
					latestBestScoreNumObj.GetComponent<UILabel>().enabled = false;
					if (lastHighScore > 0)
					{
						latestBestScoreNumObj.GetComponent<UILabel>().text = lastHighScore.ToString();
					}
					else
					{
						// A best score of 0 or less means no previous record, shown as dashes.
						latestBestScoreNumObj.GetComponent<UILabel>().text = "-----";
					}
				}

				playComboNumObj.GetComponent<UILabel>().text = string.Empty;
				if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialGetRenne)
				{
					latestBestComboObj.alpha = 0.0f;
					latestBestComboNumObj.GetComponent<UILabel>().enabled = false;
				}
				else
				{
					latestBestComboObj.alpha = 1.0f;
					// コンボの途中でリザルトを抜けると表示されなくなってしまうので、レンネが取得できるタイミングでは不可視にしないことにする。
					latestBestComboNumObj.GetComponent<UILabel>().enabled = true;
					if (lastHighCombo > 0)
					{
						latestBestComboNumObj.GetComponent<UILabel>().text = lastHighCombo.ToString();
					}
					else
					{
						latestBestComboNumObj.GetComponent<UILabel>().text = "-----";
					}
				}

				// These labels must start empty: Update treats an empty Perfect label as the first
				// hit-count frame and always plays the count-up sound then.
				perfectNumObj.GetComponent<UILabel>().text = string.Empty;
				greatNumObj.GetComponent<UILabel>().text = string.Empty;
				goodNumObj.GetComponent<UILabel>().text = string.Empty;
				badNumObj.GetComponent<UILabel>().text = string.Empty;
				missNumObj.GetComponent<UILabel>().text = string.Empty;

				rankSSScoreNumLabel.text = targetSSScoreNum.ToString();

				//スコアランクバーの更新
				rankSSProgressBarObj.transform.localScale = new Vector3(0.0f, rankSSProgressBarObj.transform.localScale.y, rankSSProgressBarObj.transform.localScale.z);

				// ※リザルト画面で奇数回アピールすると セレクト画面の編集部での挙動が異なるため、ここで呼んであげること
				Singleton<ScriptCharacter>.Instance.CmrType = ScriptCharacter.CameraType.AllBody;
				Singleton<ScriptCharacter>.Instance.HorizontalOffset = ResultDisplayAvaterOffset;

				//リザルト画面遷移時はマーキーが動いていない為、ここでマーキー用テキストを再度設定する

				string[] chapter = new string[1];
				chapter[0] = string.Empty;
				// The marquee is given one empty line and then made fully transparent.
				Marquee_.setMarqueeText(chapter, new Vector4(0, 798, 490, 106),
				  new Vector3(0.750f, 0.250f, 0.750f), 64, 355,
				  Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.Non,
				  1, 0, 34);
				Marquee_.SetMarqueeAlpha(0.0f);

				// Review実装用に、プレイ結果に応じて動画IDを確定させる
				if (HasGoalPlayType())
				{
					// Only the first matching case sets the review trigger, in this priority
					// order; when none matches, MusicTriggerId_ is left unchanged. Example: target
					// 100000, last high score 90000 and play score 105000, without a full combo,
					// gives TargetAchievement.
					if(isFullCombo && isFullMirrorCombo && (info.StageInfo.FullFullCount == (int)StageInfo.Flag.True))
						Singleton<ReviewRouteChecker>.Instance.MusicTriggerId_ = (int)MusicTrigger.eType.FullFull;
					else if(isFullCombo && (info.StageInfo.FullComboCount == (int)StageInfo.Flag.True))
						Singleton<ReviewRouteChecker>.Instance.MusicTriggerId_ = (int)MusicTrigger.eType.FullCombo;
					else if((targetSSScoreNum <= playScore) && (targetSSScoreNum > lastHighScore))
						Singleton<ReviewRouteChecker>.Instance.MusicTriggerId_ = (int)MusicTrigger.eType.TargetAchievement;
					else if(targetSClearNum == info.StageInfo.ClearCount)
						Singleton<ReviewRouteChecker>.Instance.MusicTriggerId_ = (int)MusicTrigger.eType.SClear;
				}
			}

			// カウントアップさせる為に使う値を計算
			private bool _countup(int target, ref int current)
			{
				// Adds a random step from 1 to target/25 inclusive, because the upper bound of
				// Random.Range is exclusive. For a target of 1000 the steps are 1 to 40, so
				// counting takes about 50 frames. For targets below 25 the range collapses to 1,
				// so the value rises by one per frame. A target of 0 is reached on the first call.
				current += UnityEngine.Random.Range(1, (target / 25) + 1);
				// Reports completion once the target is met or passed, and clamps so the label
				// never shows more than the real value.
				if (current >= target)
				{
					current = target;
					return true;
				}
				return false;
			}

			// ボタンで演出を進める
			private bool isFirstCountUpSe_;
			private int evaluationFrameCount_;
			private void Update()
			{
				// A tap skips only the count-up states, from score through mirrorcombo_icon_wait.
				// Taps during reward popups or the rank icon delay are ignored.
				if (state > displayState.rank_icon && state < displayState.wait && Input.GetMouseButtonDown(0))
				{
					ResultSound.SE_OK();
					stateCount = 0;
					state = displayState.wait;
				}

				switch (state)
				{
					// Resets the per-run counters on the first active frame after
					// OnActivateComplete.
					case displayState.init:
						current_hit = new int[5];
						current_score = 0;
						current_combo = 0;
						frame_count = 0;
						anylist_index = 0;
						currentBarScoreNum = 0;
						isFirstCountUpSe_ = false;
						isRankSSGetSe = false;
						state = displayState.ready;
						break;

					case displayState.ready:
						stateCount = 0;
						if (DataManager.ResponseStageClose.StageRewardInfo.AnyRewardCount > 0)
						{
							state = displayState.popup_special_music;
						}
						else
						{
							state = displayState.rank_icon;
						}
						break;

					// Walks the reward list from anylist_index and opens one popup per entry whose
					// Reason is 1, returning right away. That early return also skips this frame's
					// label refresh and frame_count increment. Entries with any other reason are
					// passed over.
					case displayState.popup_special_music:
						var stageReward = DataManager.ResponseStageClose.StageRewardInfo;
						while (anylist_index < stageReward.AnyRewardCount)
						{
							if (stageReward.AnyRewardList[anylist_index].Reason == 1) // 楽曲
							{
								// Created lazily and set back to null by the close callback.
								// popup_special_music_wait polls for that null, so each popup gets
								// a fresh manager.
								if (levelUpAndReleasePopUpManager_ == null)
								{
									levelUpAndReleasePopUpManager_ = new LevelUpAndReleasePopupManager();
								}
								levelUpAndReleasePopUpManager_.OpenSpecialMusicPopup(
									stageReward.AnyRewardList[anylist_index].ItemId,
									() =>
									{
										if (EventUtility.IsTimerEnable())
										{
											EventUtility.ForeGroundTimer.RestartTimer();
											nowOpenPopup = levelUpAndReleasePopUpManager_.NowOpenPopup;
										}
									},
									() =>
									{
										// Clearing the manager here is the signal that moves
										// popup_special_music_wait on.
										levelUpAndReleasePopUpManager_ = null;
										nowOpenPopup = null;
									},
									Localization.Get("ResultPopup_GetNewSpecialMusic"));
								state = displayState.popup_special_music_wait;
								anylist_index = anylist_index + 1;
								return;
							}
							else
							{
								anylist_index = anylist_index + 1;
							}
						}
						// ループから抜けた場合はポップアップ出てない状態
						stateCount = 25;
						state = displayState.rank_icon;
						break;

					// Waits for the current popup to close, then either opens the next qualifying
					// reward or starts the rank icon with only 25 frames of delay left.
					case displayState.popup_special_music_wait:
						if (levelUpAndReleasePopUpManager_ == null)
						{
							ResultSound.SE_OK();
							if (anylist_index >= DataManager.ResponseStageClose.StageRewardInfo.AnyRewardCount)
							{
								stateCount = 25;
								state = displayState.rank_icon;
							}
							else
							{
								state = displayState.popup_special_music;
							}
						}
						break;

					case displayState.rank_icon:
						// 50-frame pause before the rank is revealed.
						if (++stateCount < 50) break;

						int scorerank = DataManager.ResponseStageClose.ScoreRank;
						switch (scorerank)
						{
							case (int)ScoreRank.RankD:
								GameManager.Instance_.ScriptEngineCall(AvatarBehaviourConst.Script_251, null);
								break;

							case (int)ScoreRank.RankC:
								GameManager.Instance_.ScriptEngineCall(AvatarBehaviourConst.Script_252, null);
								break;

							case (int)ScoreRank.RankB:
								GameManager.Instance_.ScriptEngineCall(AvatarBehaviourConst.Script_253, null);
								break;

							case (int)ScoreRank.RankA:
								GameManager.Instance_.ScriptEngineCall(AvatarBehaviourConst.Script_254, null);
								break;

							case (int)ScoreRank.RankS:
								GameManager.Instance_.ScriptEngineCall(AvatarBehaviourConst.Script_255, null);
								break;

							// SS uses the same avatar script as S.
							case (int)ScoreRank.RankSS:
								GameManager.Instance_.ScriptEngineCall(AvatarBehaviourConst.Script_255, null);
								break;
						}

						if (scorerank > (int)ScoreRank.RankD)
						{
							// The icon array is indexed by rank minus one, so ranks above RankD
							// map to consecutive icon objects.
							clearRankIconObj[scorerank - 1].SetActive(true);
							clearRankIconAnim.SetTrigger(TRIGGER);

							if (scorerank == (int)ScoreRank.RankSS)
							{
								clearRankSSFXParticle.Play();
							}
						}

						// Skips the spin sound when Init hid the rank widget for RankD.
						if (clearRankObj_ != null && clearRankObj_.GetComponent<UIWidget>().alpha != 0.0f)
						{
							ResultSound.SE_SCORERANK_SPIN();
						}
						stateCount = 0;
						state = displayState.score;
						break;

					case displayState.score:

						// The rank sound plays at frame 48, just before the best-score reveal at
						// frame 60.
						if (stateCount == 48)
							ResultSound.SE_SCORERANK(DataManager.ResponseStageClose.ScoreRank);

						if (++stateCount < 60)
							break;

						latestBestScoreNumObj.GetComponent<UILabel>().enabled = true;
						// 最高得点記録が無い場合はNEW演出自体行わない為、レンネアイコンのアニメーションも行わない
						if (lastHighScore > 0)
						{
							latestBestScoreNumAnim.SetTrigger(TRIGGER);
						}

						ResultSound.SE_SLIDE();

						stateCount = 0;
						isFirstCountUpSe_ = false;
						state = displayState.score_wait;
						break;

					case displayState.score_wait:
						{
							bool end = _countup(playScore, ref current_score);
							// Count-up sound on the first frame of the phase and then every 12
							// frames.
							if (frame_count % 12 == 0 || !isFirstCountUpSe_)
							{
								ResultSound.SE_COUNTUP();
							}
							isFirstCountUpSe_ = true;
							// The bar grows with the counted score against the SS target; the
							// counted value is clamped to the play score.
							currentBarScoreNum = _setProgressBarWidth(rankSSProgressBarObj, current_score, playScore, targetSSScoreNum);
							// The gauge sound plays every 20 frames while the bar is still below
							// the play score; the item-get sound then plays once when it arrives.
							if (currentBarScoreNum < playScore)
							{
								if (stateCount++ % 20 == 0)
									ResultSound.SE_GAUGE();
							}
							else if (currentBarScoreNum == playScore)
							{
								//最後に１度再生する仕組み
								if (isRankSSGetSe == false)
								{
									ResultSound.SE_ITEMGET();
									isRankSSGetSe = true;
								}
							}

							if (end)
							{
								if (isHighScore)
								{
									newRecordIconObj.GetComponent<UISprite>().enabled = true;
									newRecordIconObj.transform.FindChild("TextImage").gameObject.GetComponent<UISprite>().enabled = true;
									newRecordIconAnim.SetTrigger(TRIGGER);

									// Invoke finds the method by its name, so renaming _se_badge
									// breaks the delayed badge sound silently.
									Invoke("_se_badge", 0.2f);
								}

								stateCount = 0;
								state = displayState.combo;
							}
						}
						break;

					// 10-frame pause, then the best-combo reveal, which is triggered even when no
					// previous combo exists.
					case displayState.combo:
						if (++stateCount < 10)
							break;

						latestBestComboNumObj.GetComponent<UILabel>().enabled = true;
						latestBestComboNumAnim.SetTrigger(TRIGGER);

						ResultSound.SE_SLIDE();

						stateCount = 0;
						isFirstCountUpSe_ = false;
						state = displayState.combo_wait;
						break;

					case displayState.combo_wait:
						{
							bool end = _countup(playCombo, ref current_combo);
							if (frame_count % 12 == 0 || !isFirstCountUpSe_)
							{
								ResultSound.SE_COUNTUP();
							}
							isFirstCountUpSe_ = true;

							if (end)
							{
								if (isFullCombo)
								{
									fullComboIconObj.GetComponent<UISprite>().enabled = true;
									fullComboIconAnim.SetTrigger(TRIGGER);

									Invoke("_se_badge", 0.2f);
								}

								stateCount = 0;
								isFirstCountUpSe_ = false;
								state = displayState.mirrorcombo_wait;
							}
						}
						break;

					case displayState.mirrorcombo_wait:
						// stateCount keeps rising past 10, so after the first 10 frames the mirror
						// rate counts up once per frame.
						if (++stateCount < 10)
							break;

						{
							bool end = _countup(playMirrorRate, ref current_mirrorcombo);
							if (frame_count % 12 == 0 || !isFirstCountUpSe_)
							{
								ResultSound.SE_COUNTUP();
							}
							isFirstCountUpSe_ = true;

							if (end)
							{
								// The percent sign appears only once counting has finished.
								mirrorComboRatePercentObj.GetComponent<UILabel>().text = percentStr;
								if (isFullMirrorCombo)
								{
									fullMirrorComboIconObj.GetComponent<UISprite>().enabled = true;
									fullMirrorComboIconAnim.SetTrigger(TRIGGER);

									Invoke("_se_badge", 0.2f);
								}

								stateCount = 0;
								state = displayState.mirrorcombo_icon_wait;
							}
						}
						break;

					case displayState.mirrorcombo_icon_wait:
						if (++stateCount < 50)
							break;
						stateCount = 0;
						state = displayState.wait;
						break;

					// Both the normal end of the count-up and the tap-skip land here. Every value,
					// icon and animation is forced to its final state, so the screen looks the
					// same whichever path was taken.
					case displayState.wait:
						current_score = playScore;
						current_combo = playCombo;
						current_mirrorcombo = playMirrorRate;

						int playScoreRank = DataManager.ResponseStageClose.ScoreRank;
						if (playScoreRank > (int)ScoreRank.RankD)
						{
							clearRankIconObj[playScoreRank - 1].SetActive(true);
							// Normalized time 0.999 instead of 1.0, as the inline note says, so
							// isPlaying is not briefly set to true.
							clearRankIconAnim.Play(ANIM_STATE, 0, 0.999f);//一瞬isPlayingがtrueにされないように0.999で再生
						}

						if (playScoreRank == (int)ScoreRank.RankSS)
						{
							clearRankSSFXParticle.Clear();
						}

						latestBestScoreNumObj.GetComponent<UILabel>().enabled = true;
						latestBestScoreNumAnim.Play(ANIM_STATE, 0, 1.0f);

						latestBestComboNumObj.GetComponent<UILabel>().enabled = true;
						latestBestComboNumAnim.Play(ANIM_STATE, 0, 1.0f);
						mirrorComboRatePercentObj.GetComponent<UILabel>().text = percentStr;

						if (isHighScore)
						{
							newRecordIconObj.GetComponent<UISprite>().enabled = true;
							newRecordIconObj.transform.FindChild("TextImage").gameObject.GetComponent<UISprite>().enabled = true;
							newRecordIconAnim.Play(ANIM_STATE, 0, 1.0f);
						}

						if (isFullCombo)
						{
							fullComboIconObj.GetComponent<UISprite>().enabled = true;
							fullComboIconAnim.Play(ANIM_STATE, 0, 1.0f);
						}

						if (isFullMirrorCombo)
						{
							fullMirrorComboIconObj.GetComponent<UISprite>().enabled = true;
							fullMirrorComboIconAnim.Play(ANIM_STATE, 0, 1.0f);
						}

						// Passing -1 makes the bar jump to the full play score.
						currentBarScoreNum = _setProgressBarWidth(rankSSProgressBarObj, -1, playScore, targetSSScoreNum);

						for (int i = 0; i < playHitCount.Length; i++)
						{
							current_hit[i] = playHitCount[i];
						}

						// If a difficulty-release popup is pending, the screen waits in popup
						// until that popup's OK callback sets end.
						if (ReleaseDifficultyPopup.IsOpen())
						{
							var popup = DialogsManager.CreateDialog<ReleaseDifficultyPopup>(ReleaseDifficultyPopup.POPPATH_);
							popup.okButtonAction_ = ReleasePopupOKButtonCallBack; 
							popup.OpenReleaseDifficultyPopup(()=>
								{
									if (EventUtility.IsTimerEnable())
									{
										EventUtility.ForeGroundTimer.RestartTimer();
										nowOpenPopup = popup;
									}
								});
							state = displayState.popup;
						}
						else
						{
							state=displayState.end;
						}
						stateCount = 0;
						break;

					// Idle until ReleasePopupOKButtonCallBack, timer expiry or deactivation
					// changes the state.
					case displayState.popup:
						break;

					case displayState.end:
						// An 8-frame guard keeps the tap that caused the skip from also leaving
						// the screen.
						if (++stateCount < 8)
							break;

						if (!Input.GetMouseButtonDown(0))
							break;

						ResultSound.SE_OK();

						clearRankSSFXParticle.Stop();
						clearRankSSFXParticle.Clear();

						TransitionDisplay();

						state = displayState.terminate;
						break;

					case displayState.terminate:
						break;
				}


				// From score_wait onward, including wait, popup, end and terminate, the labels
				// show the counted values each frame. The mirror rate is shown divided by 100 with
				// up to two decimals: 9876 shows as 98.76 and 10000 as 100.
				if (state > displayState.score)
				{
					playScoreNumObj.GetComponent<UILabel>().text = current_score.ToString();
					playComboNumObj.GetComponent<UILabel>().text = current_combo.ToString();
					mirrorComboRateNumObj.GetComponent<UILabel>().text = string.Format("{0:0.##}", current_mirrorcombo / 100.0f);
				}

				// From combo_wait onward the five hit counts count up together. Here end is true
				// while any counter is still short of its target.
				if (state > displayState.combo)
				{
					bool end = false;
					for (int i = 0; i < 5; i++)
					{
						if (!_countup(playHitCount[i], ref current_hit[i]))
						{
							end = true;
						}
					}

					// An empty Perfect label, set by Init, marks the first frame, which always
					// plays the sound. After that it plays every 12 frames while any counter is
					// still running.
					if (perfectNumObj.GetComponent<UILabel>().text.Length > 0)
					{
						if (end && (evaluationFrameCount_ % 12 == 0))
						{
							ResultSound.SE_COUNTUP();
						}
					}
					else
					{
						ResultSound.SE_COUNTUP();
					}

					perfectNumObj.GetComponent<UILabel>().text = current_hit[4].ToString();
					greatNumObj.GetComponent<UILabel>().text = current_hit[3].ToString();
					goodNumObj.GetComponent<UILabel>().text = current_hit[2].ToString();
					badNumObj.GetComponent<UILabel>().text = current_hit[1].ToString();
					missNumObj.GetComponent<UILabel>().text = current_hit[0].ToString();

					evaluationFrameCount_++;
				}

				frame_count++;
			}

			/// <summary>
			/// Play types not handled here log a message and fall back to the normal next result
			/// display.
			/// </summary>
			private void TransitionDisplay()
			{
				ResponseStageClose info = DataManager.ResponseStageClose;
				PlayType tempPlayType = (PlayType)info.PlayType;
				switch (tempPlayType)
				{
					case PlayType.Special:
					case PlayType.Normal:
					case PlayType.Daily:
					case PlayType.Tutorial:
						TransitionNextResultDisplay();
						break;

					case PlayType.Event:
					case PlayType.SoulNormal:
					case PlayType.SoulDaily:
					case PlayType.SoulSpecial:
					case PlayType.SoulTask:
						TransitionEventResultDisplay();
						break;

					default:
						Debug.Log.WithStack(string.Concat("PlayType is out range. setup case!(type:", tempPlayType, ")"));
						TransitionNextResultDisplay();
						break;
				}
			}

			// terminate -> game result 2
			private void TransitionNextResultDisplay()
			{
				// During the tutorial, the fade to the second result screen runs only after the
				// tutorial event has been logged with ResultTemporaryEnd.
				if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialGetRenne)
				{
					var returnStatus = (int)TutorialData.tutorialStatusType.ResultTemporaryEnd;
					tutorialScript.Logger4TutorialEvent(
						(TutorialData.tutorialStatusType)returnStatus, delegate
						{ GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GameResult2, Color.black, true); });
				}
				else
				{
					GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GameResult2, Color.black, true);
				}
			}

			// terminate -> Event
			private void TransitionEventResultDisplay()
			{
				// Ghost events go through the normal result path; Marathon, Soul and unknown types
				// go to the event-points screen.
				EventUtility.EventType eventType = (EventUtility.EventType)DataManager.PlayerData.EventInfo.EventType;
				switch (eventType)
				{
					case EventUtility.EventType.Marathon:
					case EventUtility.EventType.Soul:
						GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventAddGetting, Color.black, true);
						break;
					case EventUtility.EventType.Ghost:
						TransitionNextResultDisplay();
						break;
					default:
						Debug.Log.WithStack(string.Concat("EventType is out range. setup case!(type:", eventType, ")"));
						GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventAddGetting, Color.black, true);
						break;
				}
			}

			protected override void OnAwake()
			{
				// The disable state keeps Update idle until OnActivateComplete sets init.
				state = displayState.disable;
				for (int i = 0; i < clearRankIconObj.Length; ++i)
					clearRankIconObj[i].SetActive(false);

				clearRankObj_.GetComponent<UISprite>().alpha = 0.0f;

				latestBestScoreNumObj.GetComponent<UILabel>().enabled = false;
				// Animators are fetched once here; fullMirrorComboIconAnim is the only one
				// assigned in the inspector instead.
				latestBestScoreNumAnim = latestBestScoreNumObj.GetComponent<Animator>();

				newRecordIconObj.GetComponent<UISprite>().enabled = false;
				newRecordIconObj.transform.FindChild("TextImage").gameObject.GetComponent<UISprite>().enabled = false;
				newRecordIconAnim = newRecordIconObj.GetComponent<Animator>();

				latestBestComboNumObj.GetComponent<UILabel>().enabled = false;
				latestBestComboNumAnim = latestBestComboNumObj.GetComponent<Animator>();
				fullComboIconObj.GetComponent<UISprite>().enabled = false;
				fullComboIconAnim = fullComboIconObj.GetComponent<Animator>();

				fullMirrorComboIconObj.GetComponent<UISprite>().enabled = false;

				currentBarScoreNum = 0;
			}
			public override IEnumerator OnDeactivateStart()
			{
				// With the event timer running, leaving the screen closes the timer and any open
				// popup, and forces the end state.
				if (EventUtility.IsTimerEnable())
				{
					EventUtility.ForeGroundTimer.CloseTimer();
					if (nowOpenPopup != null)
					{
						nowOpenPopup.CloseDialog();
					}
					state = displayState.end;
				}
				yield break;
			}
			public override IEnumerator OnDeactivateComplete()
			{
				yield break;
			}
			public override IEnumerator OnActivateStart()
			{
				// Reaching this screen below the TutorialGetRenne step records
				// TutorialLessonClearTemporary, saves the preference and sends the tutorial log
				// before Init runs.
				if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialGetRenne)
				{
					DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TutorialLessonClearTemporary;
					UserPreferenceUtility.Save(DataManager.UserPreference);

					Singleton<LogManager>.Instance.SendTutorialLog();
				}

				Init();
				yield break;
			}
			public override IEnumerator OnActivateComplete()
			{
				state = displayState.init;
				if (EventUtility.IsTimerEnable())
				{
					// On timer expiry the popup is closed, the state is forced to end and the
					// screen fades to the second result display, skipping TransitionDisplay.
					EventUtility.ForeGroundTimer.StartTimer(gameObject, delegate
					{
						if (nowOpenPopup != null)
						{
							nowOpenPopup.CloseDialog();
						}
						state = displayState.end;
						GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GameResult2, Color.black, false);
					});
				}
				yield break;
			}

			protected override GameManager.Displays Displays_
			{
				get { return GameManager.Displays.GameResult1; }
			}

			private void PlayScoreRankVoice(int scoreRank)
			{
				// Ranks up to C share one voice cue; B, A and S each have their own, and SS or
				// higher uses the last one.
				if (scoreRank <= (int)ScoreRank.RankC)
				{
					MainSoundManager.Instance_.PlayVoice(
						  PlayVoiceDirector.Instatnce.CreateAvatarVoiceName("121", 1).cue_name
						);
				}
				else if (scoreRank == (int)ScoreRank.RankB)
				{
					MainSoundManager.Instance_.PlayVoice(
						  PlayVoiceDirector.Instatnce.CreateAvatarVoiceName("122", 1).cue_name
						);
				}
				else if (scoreRank == (int)ScoreRank.RankA)
				{
					MainSoundManager.Instance_.PlayVoice(
						  PlayVoiceDirector.Instatnce.CreateAvatarVoiceName("123", 1).cue_name
						);
				}
				else if (scoreRank == (int)ScoreRank.RankS)
				{
					MainSoundManager.Instance_.PlayVoice(
						  PlayVoiceDirector.Instatnce.CreateAvatarVoiceName("124", 1).cue_name
						);
				}
				else if (scoreRank >= (int)ScoreRank.RankSS)
				{
					MainSoundManager.Instance_.PlayVoice(
						  PlayVoiceDirector.Instatnce.CreateAvatarVoiceName("125", 1).cue_name
						);
				}
			}
			public void OnApplicationPause(bool pauseStatus)
			{
				// Only acts while this display is current, pausing or resuming the background
				// timer with the app.
				if (GameManager.Instance_.CurrentDisplay_ != GameManager.Displays.GameResult1)
					return;
				if (pauseStatus)
				{
					if (EventUtility.IsTimerEnable())
					{
						EventUtility.BackGroundTimer.OnPause();
					}
				}
				else
				{
					if (EventUtility.IsTimerEnable())
					{
						EventUtility.BackGroundTimer.OnRestart();
					}
				}
			}

			private void ReleasePopupOKButtonCallBack()
			{
				// Ends the popup state, so end then waits for a tap.
				state = displayState.end;
				nowOpenPopup = null;
			}

			private void _se_badge() { ResultSound.SE_BADGE(); }
		}
	}
}
