/*
 * Drives the new-record result display: it counts the play score up from zero, plays the
 * new-record, total-record, avatar and cracker effects, then waits for a tap before fading to the
 * GameResult1 display. Update runs a frame-based state machine (disable, init, ready, score, demo,
 * wait, end, terminate). OnActivateStart arms it by setting init. A tap during score or demo jumps
 * straight to wait, which forces the final visuals. stateCount times each state in frames.
 * isLatestBestScoreDraw keeps the total-record badge from being shown twice. A foreground event
 * timer started on activation can also force the fade.
 */
using System;
using System.Collections;
using Valdezo.Avatar;
using Valdezo.Data;
using Valdezo.EventScript;
using Valdezo.Scene.EventScene;
using UnityEngine;


namespace Valdezo
{
	namespace Scene
	{
		namespace GameResult
		{
		
			public class ResultDisplayHiScore : DisplayBase
			{
				/// <summary>
				/// Localization keys for the badge label; Init picks the total-record one only when
				/// the response flags a total music score update.
				/// </summary>
				const string LATEST_BEST_SCORE_TEXT = "ResultNewRecord_HighScoreUpdate";
				const string TOTAL_POINT_UPDATE_TEXT = "ResultNewRecord_TotalRecordUpdate";
		
				/// <summary>
				/// Both animator names must match the animator controllers; ANIM_STATE is played at
				/// normalized time 1 in wait so that skipping shows the finished pose.
				/// </summary>
				static readonly string TRIGGER = "New Trigger";
				static readonly string ANIM_STATE = "New State";
		
				[SerializeField]UnityEngine.GameObject NewRecordObj;
				[SerializeField]UILabel PlayScoreText;
				[SerializeField]UILabel LatestBestScoreIconText;
				[SerializeField]UILabel LatestScoreText;
				[SerializeField]UILabel AddRecordScoreText;
				/// <summary>
				/// Set once the total-record badge has appeared, whether in score or in wait, so
				/// the other state does not replay it and its sound.
				/// </summary>
				bool isLatestBestScoreDraw = false;
				[SerializeField]UnityEngine.GameObject[] crackerObj = new UnityEngine.GameObject[2];
				[SerializeField]UnityEngine.GameObject[] crackerParticleObj = new UnityEngine.GameObject[2];
		
				[SerializeField]UnityEngine.GameObject TotalRecordIconObj;
				[SerializeField]UnityEngine.GameObject TotalRecordTextImageObj;
				/// <summary>
				/// Cleared in OnAwake and set by _play_avater_demo, so Script_250 runs at most once
				/// even when a tap skip and the demo timeline both ask for it.
				/// </summary>
				[SerializeField]bool isAvaterScriptDemoPlayed = false;
				[SerializeField]bool isTotalRecordPlayMode = false;
		
				displayState state = displayState.disable;
				/// <summary>
				/// Frames spent in the current state; every state transition resets it to 0, so end
				/// always starts counting from zero.
				/// </summary>
				int stateCount = 0;
				/// <summary>
				/// Counts every Update call; the score state uses it to play the count-up sound on
				/// every sixth frame.
				/// </summary>
				int frameCount = 0;
				int nowHighScore = 0;
				int tempScore = 0;
				/// <summary>
				/// In total-record mode, the gain over the previous total, shown as "(+n)".
				/// </summary>
				int currentTotalScore = 0;
				int lastHighScore = 0;
		
				private enum displayState
				{
					disable = 0,
					init,
					ready,
					score,
					demo,
					wait,
					end,
					terminate
				};		
		
				/// <summary>
				/// Adds a random step of 3 up to target/48+2, because the int Range excludes its
				/// maximum. For example, target 4800 gives steps of 3 to 102, about 52 on average,
				/// so roughly 90 frames. The method clamps to target and returns true once it is
				/// reached. A target of 0 finishes on the first call.
				/// </summary>
				bool _countup(int target, ref int current)
				{
					current += UnityEngine.Random.Range(3, (target/48)+3);
					if (current >= target)
					{
						current = target;
						return true;
					}
					return false;
				}

				void _play_avater_demo() {
					if (!isAvaterScriptDemoPlayed) {
						GameManager.Instance_.ScriptEngineCall( AvatarBehaviourConst.Script_250, null );
						isAvaterScriptDemoPlayed = true;
					}
			
				}
			
				/// <summary>
				/// Must run before the score state, since it fills nowHighScore and lastHighScore
				/// from the stage-close response. In total-record mode the "latest" figure becomes
				/// the total music score and currentTotalScore is the difference from the old
				/// total: for example, 12000 against 11500 gives "(+500)". Without a response,
				/// fixed scores are used.
				/// </summary>
				void Init()
				{
					var responseStagecClose = DataManager.ResponseStageClose;
					int totalMusicScore = responseStagecClose != null ? responseStagecClose.TotalMusicScore : 0;
		
					currentTotalScore = 0;
					isTotalRecordPlayMode = false;
		
					if (responseStagecClose != null) 
					{
						nowHighScore = responseStagecClose.PlayScore;
						lastHighScore = responseStagecClose.LastHighScore;
		
						if ( responseStagecClose.UpdateTotalMusicScore == 1 )
						{
							isTotalRecordPlayMode = true;
							lastHighScore = totalMusicScore;
							currentTotalScore = totalMusicScore - DataManager.InGameResultData.OldTotalMusicScore_;
							LatestBestScoreIconText.text = Localization.Get (  TOTAL_POINT_UPDATE_TEXT );
						} 
						else 
						{
							LatestBestScoreIconText.text = Localization.Get (  LATEST_BEST_SCORE_TEXT );
						}
					}
					else 
					{
						Valdezo.Debug.Log.Debug ("ResultDisplayHiScore: ResponseStageClose==null!!");
						nowHighScore = 100000;
						lastHighScore = 99800;
						LatestBestScoreIconText.text = Localization.Get (  LATEST_BEST_SCORE_TEXT );
					}
		
		
		
		
					PlayScoreText.text = string.Empty;
					// A last score of zero or below shows "---".
					if (lastHighScore > 0) LatestScoreText.text = lastHighScore.ToString ();
					else LatestScoreText.text = "---";
					AddRecordScoreText.text = string.Empty;
			
					ScriptCharacter.Instance.CmrType = ScriptCharacter.CameraType.AllBody;
					ScriptCharacter.Instance.HorizontalOffset = -800;
					// Sets up the marquee with a single empty string and fully transparent, so
					// nothing scrolls on this display.
					var str = new string[] {string.Empty};
					Marquee_.setMarqueeText(str,new Vector4(0,798,490,106),new Vector3(0.75f,0.25f,0.75f) , 64f, 355f, Scene.CommonUI.Marquee.textType.Marquee, Scene.CommonUI.Marquee.textAline.Left, Scene.CommonUI.Marquee.actionType.Non, 0,0,34);
					Marquee_.SetMarqueeAlpha(0f);
				}
				
				/// <summary>
				/// Returns the costume id from the player's costume info, or -1 when no entry
				/// matches id.
				/// </summary>
				int GetCostumeId(string id) {

					PlayerCostumeInfo pcinfo = Utility.FindData.GetPlayerCostumeInfo (id);
					if (pcinfo != null) {
						return pcinfo.CostumeInfo.CostumeId;
					} else {
						return -1;
					}
				}
		
				void Update()
				{
					
					// The tap check runs before the switch, so the state set here runs the wait
					// case in the same frame.
					if( ( state >= displayState.score ) && ( state < displayState.wait ) && Input.GetMouseButtonDown(0) ) {
						ResultSound.SE_OK();

						_play_avater_demo ();
						stateCount = 0;
						state = displayState.wait;
					}

						switch (state)
						{
						case displayState.disable:
							break;
						case displayState.init:
							Init();
							tempScore = 0;
							stateCount = 0;
							frameCount = 0;
							state = displayState.ready;
							break;
						case displayState.ready:
							// Holds for 20 frames before counting starts.
							if (++stateCount >= 20)
							{
								stateCount = 0;
								state = displayState.score;
							}
							break;
					case displayState.score:
							// SE_COUNTUP also skips playing when 12 or more sound effects are
							// already playing.
							if (frameCount%6 == 0)
							{
								ResultSound.SE_COUNTUP();
							}
							if (_countup(nowHighScore, ref tempScore))
							{
								NewRecordObj.GetComponent<SpriteRenderer>().enabled = true;	
								NewRecordObj.GetComponent<Animator>().SetTrigger(TRIGGER);
								stateCount = 0;
								
								if (isTotalRecordPlayMode && !isLatestBestScoreDraw) {
									TotalRecordIconObj.GetComponent<UISprite>().enabled = true;
									TotalRecordTextImageObj.GetComponent<UISprite>().enabled = true;

									TotalRecordIconObj.GetComponent<Animator>().SetTrigger(TRIGGER);
									AddRecordScoreText.text = string.Format( "(+{0})", currentTotalScore );
									// Invoke finds the method by its name, so renaming _se_badge
									// silently stops the badge sound.
									Invoke("_se_badge", 0.2f);

									isLatestBestScoreDraw = true;
								}
								
								state = displayState.demo;
							}
							PlayScoreText.text = tempScore.ToString();
							break;
						case displayState.demo:
			
							// A frame timeline keyed on stateCount: the avatar demo at 3, the
							// first cracker at 40, the second at 52, the cracker sound at 84, and
							// the move to wait at 200.
							switch (stateCount)
							{
							case 3:
								_play_avater_demo();
								break;
							case 40:
								GameObject cracker;

								cracker = crackerObj[0];
								cracker.GetComponent<UISprite>().enabled = true;
								cracker.GetComponent<Animator>().SetTrigger(TRIGGER);
								crackerParticleObj[0].SetActive(true);
								break;
							case 52:
								cracker = crackerObj[1];
								cracker.GetComponent<UISprite>().enabled = true;
								cracker.GetComponent<Animator>().SetTrigger(TRIGGER);
								crackerParticleObj[1].SetActive(true);
								break;
							case 84:
//							SE
								MainSoundManager.Instance_.PlaySE("se_056_clacker");								
								break;
							}
							if (++stateCount >= 200)
							{
								stateCount = 0;
								state = displayState.wait;
							}
							break;
						// Reached by the end of the demo or by a tap skip. It snaps the counter to
						// the final score and jumps the new-record animation to its end. It shows
						// the badge here if the count-up never finished, then moves on the same
						// frame.
						case displayState.wait:
							tempScore = nowHighScore;
							PlayScoreText.text = tempScore.ToString();
							NewRecordObj.GetComponent<SpriteRenderer>().enabled = true;	
							NewRecordObj.GetComponent<Animator>().Play(ANIM_STATE, 0, 1);

							if (isTotalRecordPlayMode && !isLatestBestScoreDraw) {
								TotalRecordIconObj.GetComponent<UISprite>().enabled = true;
								TotalRecordTextImageObj.GetComponent<UISprite>().enabled = true;
								
								TotalRecordIconObj.GetComponent<Animator>().SetTrigger(TRIGGER);
								AddRecordScoreText.text = string.Format( "(+{0})", currentTotalScore );
								Invoke("_se_badge", 0.2f);

								isLatestBestScoreDraw = true;
							}

							state = displayState.end;
							break;
						case displayState.end:
							// Taps are ignored for the first 100 frames of end, so the skip tap
							// cannot also leave the display.
							if (++stateCount >= 100) {
								if (Input.GetMouseButtonDown (0)) {
									ResultSound.SE_OK ();
									GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.GameResult1, Color.black, true);
									state = displayState.terminate;
								}
							}
							break;
						case displayState.terminate:
							break;
						}
					++frameCount;
				}
		
				/// <summary>
				/// Called by name through Invoke, 0.2 seconds after the badge appears.
				/// </summary>
				void _se_badge(){
					ResultSound.SE_BADGE();
				}
				
				/// <summary>
				/// Only acts while NewRecord is the current display; it pauses or restarts the
				/// background event timer with the app.
				/// </summary>
				public void OnApplicationPause(bool pauseStatus)
				{
					if( GameManager.Instance_.CurrentDisplay_ != GameManager.Displays.NewRecord ) return;
		
					if( pauseStatus != false ) {
						//ゲームタイマーサスペンド
						if( EventUtility.IsTimerEnable() == true ) {
							EventUtility.BackGroundTimer.OnPause();
						}
					} else {
						//ゲームタイマー起動
						if( EventUtility.IsTimerEnable() == true ) {
							EventUtility.BackGroundTimer.OnRestart();
						}
					}
					return;
				}
				
				
				/// <summary>
				/// Hides the new-record, total-record and cracker particle objects until the state
				/// machine reveals them.
				/// </summary>
				protected override void  OnAwake() {
					state = displayState.disable;
					isAvaterScriptDemoPlayed = false;
					NewRecordObj.GetComponent<SpriteRenderer>().enabled = false;	
					TotalRecordIconObj.GetComponent<UISprite>().enabled = false;	
					TotalRecordTextImageObj.GetComponent<UISprite>().enabled = false;	
					crackerParticleObj[0].SetActive(false);
					crackerParticleObj[1].SetActive(false);
				}
				
				/// <summary>
				/// Closes the foreground event timer started in OnActivateComplete.
				/// </summary>
				public override IEnumerator OnDeactivateStart() {

					if( EventUtility.IsTimerEnable() == true ) {
						EventUtility.ForeGroundTimer.CloseTimer();
					}
					yield break;
				}
				
				public override IEnumerator OnDeactivateComplete() {
					yield break;
				}
				
				public override IEnumerator OnActivateStart() {
					state = displayState.init;
					yield break;
				}
				
				/// <summary>
				/// When the event timer is enabled, its expiry callback fades to GameResult1
				/// without waiting for a tap.
				/// </summary>
				public override IEnumerator OnActivateComplete() {
					if( EventUtility.IsTimerEnable() == true ) {
						EventUtility.ForeGroundTimer.StartTimer( 
							gameObject,
							()=>{
							GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.GameResult1, Color.black, false);
							}
						);
					}
					yield break;
				}
				
				protected override GameManager.Displays Displays_ {
					get {
						return GameManager.Displays.NewRecord;
					}
				}
			}
		}
	}
}
