/*
 * A play, stop and pause button for one card or character voice line or a music preview. Each
 * SetUp overload wraps its source in LinesData, and SetUpData enables the button only when that
 * data exists, has voice and is released. OnClick then chooses Play, Pause(false) or Pause(true)
 * from isMusicCompleted and isMusicPlay. While playing, Update advances MusicTimeLengthTmp, whose
 * setter fills the circle sprite and runs the effect at full; reaching musicTimeLength calls Stop
 * and then OnMusicEndAction. viewMode tracks the icon shown, which is the next action, so Stop is
 * shown while sound plays.
 */
using UnityEngine;
using System.Collections;
using System;
using Valdezo.Data;
using Valdezo.Scene.ResultInGameScene;
using Valdezo.Common;

namespace Valdezo.SoundPlay
{
	public class SoundButton : MonoBehaviour
	{
		[SerializeField]
		private GameObject enableContainer;
		[SerializeField]
		private ParticleSystem particle;
		/// <summary>
		/// Captured in Start. Update multiplies it by the button's localScale.x so particles scale
		/// with the button.
		/// </summary>
		private float particleStartSizeDefault;
		[SerializeField]
		private Animator anim;
		[SerializeField]
		private UISprite circleSprite;
		[SerializeField]
		private UIWidget imagePlay;
		[SerializeField]
		private UIWidget imageStop;
		[SerializeField]
		private UIWidget imagePause;
		private Action onMusicEndAction_;
		[SerializeField]
		[ReadOnly]
		private bool isMusicPlay = false;
		[ReadOnly]
		[SerializeField]
		private float musicTimeLength = 0f;
		[SerializeField]
		[ReadOnly]
		private float musicTimeLengthTmp;
		[ReadOnly]
		[SerializeField]
        private LinesData targetlinesData;
		[SerializeField]
		[ReadOnly]
		private bool isMusicCompleted = true;
		[SerializeField]
		[ReadOnly]
		private string voiceQue = null;
		/// <summary>
		/// Invoked with the mode being entered at the start of Play, Stop and Pause, before any
		/// sound call.
		/// </summary>
		public Action<SoundButton, ViewMode> onUpdateViewMode = null;

		/// <summary>
		/// Holds the latest coroutine started by SetUp(MusicInformationStatus). Stop and OnDestroy
		/// halt it.
		/// </summary>
		private IEnumerator stopBGMProcess;

		/// <summary>
		/// 再生完了時の動作。
		/// </summary>
		public Action OnMusicEndAction
		{
			set
			{
				onMusicEndAction_ = value;
			}
			get
			{
				return onMusicEndAction_;
			}
		}

		/// <summary>
		/// The setter derives fill as elapsed over length, e.g. 7.5 of 15 gives 0.5. At 1 or more
		/// the effect starts, below 1 it stops. With a zero length, 0/0 yields NaN, which stops the
		/// effect, while a positive elapsed yields infinity, which starts it.
		/// </summary>
		private float MusicTimeLengthTmp
		{
			get
			{
				return musicTimeLengthTmp;
			}
			set
			{
				musicTimeLengthTmp = value;

				circleSprite.fillAmount = musicTimeLengthTmp / musicTimeLength;

				if(circleSprite.fillAmount >= 1f)
				{
					EffectStart();
				}
				else
				{
					EffectStop();
				}
			}
		}

		public enum ViewMode
		{
			Play,
			Stop,
			Pause
		}

		/// <summary>
		/// Starts at -1 so the first Update applies the scale unless localScale.x is exactly -1.
		/// </summary>
		private float lastParticleScale = -1f;
		private ViewMode viewMode = ViewMode.Stop;
		private bool isButtonEnable = true;

		void Start()
		{
			particleStartSizeDefault = particle.startSize;
		}

		/// <summary>
		/// DestroyVoice stops sound only if a cue was recorded, so a button that never played
		/// leaves the sound manager alone.
		/// </summary>
		void OnDestroy()
		{
			if(null != OnMusicEndAction)
			{
				OnMusicEndAction = null;
			}

			if(null != stopBGMProcess)
			{
				StopCoroutine(stopBGMProcess);
			}

			DestroyVoice();
		}

        /// <summary>
        /// Sounds the BGM process.
        /// </summary>
        /// <returns>The BGM process.</returns>
        /// <param name="cueName">Cue name.</param>
        /// <param name="time">Time[s].</param>
		private IEnumerator StopBGMProcess( string cueName, float time )
		{
			float timeTmp = 0;
			while( true )
			{
				if( MainSoundManager.Instance_.GetPlayingBGM().Equals(cueName) )
				{
					timeTmp += Time.deltaTime;

					if(timeTmp >= time)
					{
						MainSoundManager.Instance_.StopBGM(0);
						yield break;
					}

				}else
				{
					yield break;
				}

				yield return null;
			}
		}
		
		private void DestroyVoice()
		{
			if(!string.IsNullOrEmpty(voiceQue))
			{
				StopSound();
				voiceQue = null;
			}
		}

		void Update()
		{
			// 音楽タイマー
			if(isMusicPlay)
			{
				// Each frame while playing adds the frame time through the setter, which also
				// refreshes the circle. Reaching the length ends playback in the same frame.
				MusicTimeLengthTmp += Time.deltaTime;

				if(MusicTimeLengthTmp >= musicTimeLength)
				{
					OnMusicPlayEndCallback(); 
				}
			}
			
			float scale = this.transform.localScale.x;
			if(lastParticleScale != scale)
			{
				particle.startSize = particleStartSizeDefault * scale;
				lastParticleScale = scale;
			}
		}

		/// <summary>
		/// Gets the view mode.
		/// </summary>
		/// <returns>The view mode.</returns>
		public ViewMode GetViewMode()
		{
			return viewMode;
		}

		/// <summary>
		/// SoundButtonの有効無効を切り替える。
		/// </summary>
		/// <param name="isEnable">If set to <c>true</c> is enable.</param>
		private void SetButtonEnable(bool isEnable)
		{
			isButtonEnable = isEnable;

			if(isEnable)
			{
				enableContainer.SetActive (true);
			}
			else
			{
				enableContainer.SetActive (false);
			}
		}
		
		/// <summary>
		/// 音楽再生終了時のコールバック。
		/// </summary>
		private void OnMusicPlayEndCallback()
		{
			Stop();

			if(null != OnMusicEndAction)
			{
				OnMusicEndAction();
			}
		}

		/// <summary>
		/// エフェクトを再生する。
		/// </summary>
		private void EffectStart()
		{
			// The Animator integer acts as a guard, so repeated sets at full fill do not clear and
			// restart the particles every frame.
			if(anim.GetInteger("isPlay") != 1)
			{
				anim.SetInteger("isPlay", 1);
				
				particle.Clear();
				
				particle.Play();
			}
		}
		
		/// <summary>
		/// エフェクトを停止する。
		/// </summary>
		private void EffectStop()
		{
			anim.SetInteger("isPlay", 0);
			
			particle.Clear();
			
			particle.Stop();
		}

        /// <summary>
        /// SoundButtonをセットする。
        /// </summary>
		public void SetUp()
		{
			SetUpData(null);
		}
		
		/// <summary>
		/// カードのセリフでSoundButtonをセットする。
		/// </summary>
		/// <param name="masterLinesCard">Master lines card.</param>
		public void SetUp( MasterLinesCard masterLinesCard )
		{
			// A null source disables the button through SetUpData. The other SetUp overloads
			// follow the same rule.
			if( null == masterLinesCard )
			{
				SetUpData(null);
				return;
			}
			
			SetUpData( new LinesData( masterLinesCard ) );
		}

		/// <summary>
		/// キャラクターのセリフでSoundBottonをセットする。
		/// </summary>
		/// <param name="masterLinesCharacter">Master lines character.</param>
		public void SetUp( MasterLinesCharacter masterLinesCharacter )
		{
			if( null == masterLinesCharacter )
			{
				SetUpData(null);
				return;
			}
			
			SetUpData( new LinesData( masterLinesCharacter ) );
		}
		
		/// <summary>
		/// 音楽再生でSoundButtonをセットする。
		/// </summary>
		/// <param name="musicInfo">Music info.</param>
		public void SetUp( MusicInformationStatus musicInfo )
		{
			// If a preview is still running when the button is reassigned, its remaining time
			// (length minus elapsed) is handed to StopBGMProcess, so the old BGM stops on schedule
			// even though this button moves on.
			if(isMusicPlay)
			{
				stopBGMProcess = StopBGMProcess(  MainSoundManager.Instance_.GetPlayingBGM(), musicTimeLength - MusicTimeLengthTmp );
				StartCoroutine(stopBGMProcess);
			}

			if( null == musicInfo )
			{
				SetUpData(null);
				return;
			}
			
			// SetUpData runs while musicTimeLength still holds the previous length, and the 15
			// seconds is set only afterwards.
			SetUpData( new LinesData( musicInfo ) );
			//最大の再生時間
			musicTimeLength = 15;
			
			if( musicInfo.isPlaying_ )
			{
				var bgmLinkNo = MainSoundManager.Instance_.GetPlayingBGM();
				
				if( string.IsNullOrEmpty(bgmLinkNo) == false )
				{
					// Resumes showing a preview already playing for this music: Stop icon, elapsed
					// from the manager's playing time divided by 1000 (e.g. 6000 gives 6, fill
					// 6/15 = 0.4), and state marked as playing.
					if( bgmLinkNo.Equals( musicInfo.playingMusicCueName ) )
					{
						ChangeMode( ViewMode.Stop );
					
						MusicTimeLengthTmp = (float)MainSoundManager.Instance_.GetBGMPlayingTime() / 1000;

						isMusicPlay = true;
						isMusicCompleted = false;
						return;
					}
				}
			}

			// Otherwise the circle starts empty. This also runs when SetUpData disabled the
			// button.
			MusicTimeLengthTmp = 0f;
		}

        /// <summary>
        /// SoundButtonのデータをセットする。
        /// </summary>
        /// <param name="linesData">Lines data.</param>
        private void SetUpData( LinesData linesData )
		{
			// When the button is disabled it returns before touching the mode and timers, so those
			// keep their previous values. When enabled, setting elapsed equal to length shows a
			// full circle with the effect, and isMusicCompleted makes the next click call Play.
			targetlinesData = linesData;

			// データがないまたは、ボイスが存在しない または、リリース日付がまだみたい場合はボタンを無効にする
			if(linesData == null || !linesData.hasVoice || !linesData.isReleased)
			{
				SetButtonEnable(false);
                return;
			}

			SetButtonEnable(true);

			ChangeMode(ViewMode.Stop);
			MusicTimeLengthTmp = musicTimeLength;
			
			isMusicPlay = false;
			isMusicCompleted = true;
			
			ChangeMode(ViewMode.Play);
		}

		/// <summary>
		/// 音楽を再生する。
		/// </summary>
		private void Play()
		{
			// Any current sound of this data type is stopped first, after a paused one is resumed,
			// so two plays never overlap.
			StopSound();
			
			if(null != onUpdateViewMode)
			{
				onUpdateViewMode(this, ViewMode.Play);
			}
			
			PlaySound();
			
			// Voice lengths come from the sound manager and music uses a fixed 15000. Both are
			// divided by 1000, e.g. 3200 becomes 3.2 and 15000 becomes 15. A zero length stays
			// zero, and a null cue keeps the previous length.
			if(voiceQue != null)
			{
				if(targetlinesData.dataType == LinesData.DataType.Card)
				{
					musicTimeLength = MainSoundManager.Instance_.GetPlayTime_Voice(voiceQue);
				} 
				else if(targetlinesData.dataType == LinesData.DataType.Character) 
				{
					musicTimeLength = MainSoundManager.Instance_.GetPlayTime_Voice(voiceQue);
				}
				else if(targetlinesData.dataType == LinesData.DataType.MusicSample)
				{
					musicTimeLength = 15000f;
				}
				else
				{
                    Valdezo.Debug.Log.Error("Error DataType");
				}

				if(musicTimeLength != 0f)
				{
					musicTimeLength /= 1000f;
				}
			}
			
			// The Stop icon marks the next action. The timer restarts at zero, which empties the
			// circle.
			ChangeMode(ViewMode.Stop);
			
			isMusicPlay = true;
			isMusicCompleted = false;
			MusicTimeLengthTmp = 0f;
		}
		
		/// <summary>
		/// 再生を止める。
		/// </summary>
		public void Stop()
		{
			// Public, and also reached from Update at the end of playback. Because
			// ChangeMode(Play) runs before StopSound, StopSound sees Play and does not call
			// Pause(true) first.
			if(null != onUpdateViewMode)
			{
				onUpdateViewMode(this, ViewMode.Stop);
			}
			
			if(null != stopBGMProcess)
			{
				StopCoroutine(stopBGMProcess);
			}
			
			ChangeMode(ViewMode.Play);
			
			isMusicCompleted = true;
			isMusicPlay = false;
			
			StopSound();
			
			MusicTimeLengthTmp = 0f;
		}
		
		/// <summary>
		/// 再生を一時停止する。
		/// </summary>
		/// <param name="isPlay">If set to <c>true</c> is play.</param>
		private void Pause( bool isPlay )
		{
			if(null != onUpdateViewMode)
			{
				onUpdateViewMode(this, ViewMode.Pause);
			}
			
			// True resumes and false pauses. Both notify onUpdateViewMode with Pause. For voices
			// the same PauseVoice call is made either way; for music PauseBGM receives the
			// negation.
			if(isPlay)
			{
				// 一時停止を再生
				ChangeMode(ViewMode.Stop);
				isMusicPlay = true;
				PauseSound(isPlay);
			}else 
			{
				// 再生を一時停止
				ChangeMode(ViewMode.Pause);
				isMusicPlay = false;
				PauseSound(isPlay);
			}
		}

		/// <summary>
		/// 音楽を再生する。
		/// </summary>
		private void PlaySound()
		{
			if(targetlinesData.dataType == LinesData.DataType.Card)
			{
				voiceQue = MainSoundManager.Instance_.PlayVoiceByCardId(targetlinesData.id.ToString(), targetlinesData.groupId.ToString());
			}
			else if(targetlinesData.dataType == LinesData.DataType.Character) 
			{
				voiceQue = MainSoundManager.Instance_.PlayVoiceByCaractarId(targetlinesData.id.ToString(), targetlinesData.groupId.ToString());
			}
			else if(targetlinesData.dataType == LinesData.DataType.MusicSample)
			{
				// Music previews play the resource id stored in groupId with the
				// "PreviewMusic_15s" argument, and the playing BGM name becomes voiceQue.
				MainSoundManager.Instance_.PlayBGMByID(targetlinesData.groupId, 0, "PreviewMusic_15s");
				voiceQue = MainSoundManager.Instance_.GetPlayingBGM();
			}
			else
			{
                Valdezo.Debug.Log.Error("Error DataType");
			}
		}

		/// <summary>
		/// 音楽を止める。
		/// </summary>
		private void StopSound()
		{
			// A paused sound is first resumed through Pause(true), which also sets the Stop icon,
			// sets isMusicPlay and notifies onUpdateViewMode with Pause. After that, voices stop
			// through StopVoice and music stops all BGM.
			if(viewMode == ViewMode.Pause)
			{
				Pause(true);
			}

			if(targetlinesData.dataType == LinesData.DataType.Card)
			{
				MainSoundManager.Instance_.StopVoice(true);
			}
			else if(targetlinesData.dataType == LinesData.DataType.Character) 
			{
				MainSoundManager.Instance_.StopVoice(true);
			}
			else if(targetlinesData.dataType == LinesData.DataType.MusicSample)
			{
				MainSoundManager.Instance_.FoceStopAllBGM();
			}
			else
			{
                Valdezo.Debug.Log.Error("Error DataType");
			}
		}

		/// <summary>
		/// 音楽を一時停止する。
		/// </summary>
		/// <param name="isPlay">If set to <c>true</c> is play.</param>
		private void PauseSound(bool isPlay)
		{
			if(targetlinesData.dataType == LinesData.DataType.Card)
			{
				MainSoundManager.Instance_.PauseVoice(voiceQue);
			}
			else if(targetlinesData.dataType == LinesData.DataType.Character) 
			{
				MainSoundManager.Instance_.PauseVoice(voiceQue);
			}
			else if(targetlinesData.dataType == LinesData.DataType.MusicSample)
			{
				MainSoundManager.Instance_.PauseBGM(!isPlay);
			}
			else
			{
                Valdezo.Debug.Log.Error("Error DataType");
			}
		}

		/// <summary>
		/// ビューモードを変更する。
		/// </summary>
		/// <param name="mode">Mode.</param>
		private void ChangeMode(ViewMode mode)
		{
			// Exactly one of the three icons is active after each call.
			viewMode = mode;
			
			switch (mode)
			{
				case ViewMode.Play:
					imagePlay.cachedGameObject.SetActive(true);
					imageStop.cachedGameObject.SetActive(false);
					imagePause.cachedGameObject.SetActive(false);
					break;
				case ViewMode.Stop:
					imagePlay.cachedGameObject.SetActive(false);
					imageStop.cachedGameObject.SetActive(true);
					imagePause.cachedGameObject.SetActive(false);
					break;
				case ViewMode.Pause:
					imagePlay.cachedGameObject.SetActive(false);
					imageStop.cachedGameObject.SetActive(false);
					imagePause.cachedGameObject.SetActive(true);
					break;
			}
		}
		
		/// <summary>
		/// ボタンが押下された時の処理
		/// </summary>
		private void OnClick()
		{
			if(!isButtonEnable)
			{
				return;
			}
			
			// SE再生は足さない
			
			if(isMusicCompleted)
			{
				Play();
			}
			else
			{
				if(isMusicPlay)
				{
					// 一時停止する
					Pause(false);
				}
				else
				{
					// 再生する
					Pause(true);
				}
			}
		}

		/// <summary>
		/// SoundButtonのデータ
		/// </summary>
		[Serializable]
		private class LinesData
		{
			/// <summary>
			/// データの種類
			/// </summary>
			public enum DataType
			{
				Character,
				Card,
				MusicSample
			}

			/// <summary>
			/// データの種類
			/// </summary>
			public DataType dataType;
			/// <summary>
			/// エンティティID
			/// </summary>
			public int id;
			/// <summary>
			/// サウンドグループID;
			/// </summary>
			public int groupId;
			/// <summary>
			/// ボイスを持ってるか
			/// </summary>
			public bool hasVoice;
			/// <summary>
			/// リリース日が過ぎてるか
			/// </summary>
			public bool isReleased;


			/// <summary>
			/// キャラクターのデータ
			/// </summary>
			public LinesData(MasterLinesCharacter masterLinesCharacter)
			{
				dataType = DataType.Character;
				id = masterLinesCharacter.Character_id;
				groupId = masterLinesCharacter.Lines_group_id;
				// Only a Has_voice value of 1 counts as having voice. Release compares Open_date
				// with the game time, so an equal time counts as released.
				hasVoice = (masterLinesCharacter.Has_voice == 1);
				isReleased = ( masterLinesCharacter.Open_date <= Valdezo.Data.DataManager.Instance.GetGameTime() );
			}
			
			/// <summary>
			/// カードのデータ
			/// </summary>
			public LinesData(MasterLinesCard masterLinesCard)
			{
				dataType = DataType.Card;
				id = masterLinesCard.Card_group_id;
				groupId = masterLinesCard.Lines_group_id;
				hasVoice = (masterLinesCard.Has_voice == 1);
				isReleased = ( masterLinesCard.Open_date <= Valdezo.Data.DataManager.Instance.GetGameTime() );
			}
			
			/// <summary>
			/// 音楽のデータ
			/// </summary>
			public LinesData(MusicInformationStatus musicInfo)
			{
				// Music data uses CanListen_ as its voice flag and is always treated as released.
				dataType = DataType.MusicSample;
				id = musicInfo.MusicId_;
				groupId = musicInfo.MusicResourceId_;
				hasVoice = musicInfo.CanListen_;
				isReleased = true;
			}
		}
	}
}
