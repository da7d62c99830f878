/*
 * Plays the voice clip named by the first parameter and ends the step at once while the clip keeps
 * playing. Its static flags tell Message whether a voice is running. Its stop callback turns lip
 * sync off and, in marquee mode, asks the marquee to fade out after 0.5 seconds.
 */
using UnityEngine;
using Valdezo.Scene.Avatar.Episode;
using Valdezo.Scene.CommonUI;
using LantaNor.EventScript;
using System.Collections.Generic;
using Valdezo.Data;
using static TutorialTable;

namespace Valdezo.EventScript.Command
{
	public class PlayVoice : ScriptCommand
	{
		public PlayVoice()
		{
			
		}
		public PlayVoice(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
			VoiceTime = 0;
			PlaySkip = false;
			IsExist = false;
		}

		public static long VoiceTime{get;set;}
		public static bool PlaySkip{get;set;}
		public static bool IsExist{set;get;}

		public override void Setup()
		{
			// A pending PlaySkip is used up here, and no voice plays for this command.
			if(PlaySkip){
				PlaySkip = false;
				isEnd = true;
				return;
			}
			string voice =getStringParameter(parameter_[0]);
			Valdezo.Debug.Log.DebugIM("cmd_PlayVoice:" + voice);

			if(DataManager.UserPreference.TutorialState >= TutorialState.FINISH
				|| DataManager.UserPreference.TutorialState < TutorialState.STAGE_2_TOP){
				SetVoice (voice);
			}
			isEnd = true;
		}

		public override void Cleanup(){
		}

		public override void Exec(){
		}

		public void SetVoice(string voice){
			VoiceTime = MainSoundManager.Instance_.PlayVoice(voice, StopVoice);
			// A returned time of 0 counts as no voice, so IsExist stays false and Message falls
			// back to its own timer.
			if(VoiceTime != 0){
				IsExist = true;
			}
			Singleton<ScriptCharacter>.Instance.SetLipSync (true, true);
		}

		private void StopVoice(){
			Singleton<ScriptCharacter>.Instance.SetLipSync (false, true);

			if(Message.MessType == Message.MessageType.Marquee){
				Marquee message = null;

				message = Singleton<EventManager2>.Instance.SecondMarquee_;

				if(message == null){
					message = CommonUIManager.Instance_.Marquee_;
				}
				message.delayFadeOutRequest(0.5f);
			}
		}
	}
}
