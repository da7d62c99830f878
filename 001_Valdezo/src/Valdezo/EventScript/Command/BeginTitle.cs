/*
 * Shows the opening episode plate for a script. It fills an EpisodePlateData from master data,
 * using the avatar episode table or, when AvatarIndex is -1, the main story table. It then shows
 * or hides the plate. Setup calls SetTitle(true) to fade the curtain in, show the plate and hide
 * the skip button. Cleanup calls SetTitle(false) to hide the plate and bring the skip button back.
 * The step ends only when the plate calls SetEpisodePlateEnd, except under debug auto-play, where
 * Setup ends it at once and Cleanup does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Scene;
using LantaNor.EventScript;
using Valdezo.Scene.Avatar.Episode;
using Valdezo.Scene.CommonUI;
using Valdezo.Data;
using Valdezo.Scene.Avatar;

namespace Valdezo.EventScript.Command
{
	public class BeginTitle : ScriptCommand
	{
		/// <summary> The avatar level at which a first episode opens. </summary>
		public enum EpisodeReleaseLevel {
			ONE = 1,
		}

		public BeginTitle()
		{
		
		}
		public BeginTitle(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;

		}
		// セットアップ
		public override void Setup(){
			// Under auto-play no plate is built and isEnd is raised directly, so the plate's end
			// callback is never involved.
			if(Singleton<DebugParam>.Instance.AutoPlay){
				isEnd = true;
				return;
			}
			SetTitle(true);
		}
		// 終了
		public override void Cleanup(){
			if(Singleton<DebugParam>.Instance.AutoPlay){
				return;
			}
			SetTitle(false);
		}

		public override void Exec(){

		}

		public void SetTitle(bool flag){
			EpisodePlateData data = new EpisodePlateData();
			data.IsNexStoryExist = true;
			data.MyLevel = 1;
			data.NextStoryReleaseLevel = 2;
			data.EpisodeNumber = 1;
			data.Title = "タイトル";

			// Any AvatarIndex other than -1 looks up the avatar episode whose parsed Story_number
			// equals StoryIndex and whose Avatar_id matches; if no row matches, the defaults set
			// above stay on the plate.
			if(ScriptExecute.AvatarIndex != -1) {
				MasterEpisode clickMasterEpisode = DataManager.MasterData.MasterEpisode.Find(
					obj => {
						return int.Parse(obj.Story_number) == ScriptExecute.StoryIndex && obj.Avatar_id == ScriptExecute.AvatarIndex;
					}
				);
				
				if(clickMasterEpisode != null) {
					data.IsNexStoryExist = true;
					data.EpisodeNumber = int.Parse(clickMasterEpisode.Story_number);
					data.NextStoryReleaseLevel = (int)EpisodeReleaseLevel.ONE;
					
					data.Title = clickMasterEpisode.Story_name;
					data.TournamentId = 0;
					data.MyLevel = 1;
					
					// The avatar's level replaces the level 1 default only when both the target
					// avatar data and its player info are set.
					if(AvatarSceneManager.targetAvatarData != null && 
					   AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo != null){
						data.MyLevel = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.Level;
					}
				}
			}

			if(ScriptExecute.AvatarIndex == -1) {
				MasterStory masterStory = DataManager.MasterData.MasterStory.Find(
					obj => {
						return obj.Story_id == ScriptExecute.StoryIndex;
					}
				);
				
				if(masterStory != null) {
					data.IsNexStoryExist = true;
					data.EpisodeNumber = masterStory.Story_id;
					data.NextStoryReleaseLevel = (int)EpisodeReleaseLevel.ONE;
					
					data.Title = masterStory.Story_name;
					data.TournamentId = masterStory.Tournament_id;
					data.MyLevel = DataManager.PlayerData.PlayerInfo.Level;
				}
			}

			GameObject tMainDisplay = GameObject.Find("TheaterMainDisplay").gameObject;

			GameObject episodePlate = tMainDisplay.GetComponent<TheaterMainDisplay>().GetEpisodePlate();
			EpisodePlate ePate = episodePlate.GetComponent<EpisodePlate>();
			// BEGIN mode gets only an end callback, so the command waits until the plate reports
			// done and SetEpisodePlateEnd raises isEnd.
			ePate.SetUp(EpisodePlate.Mode.BEGIN, data, SetEpisodePlateEnd, null);

			if(flag){
				// The fade-in starts only if the curtain is not already faded in, so a repeated
				// call does not restart the animation.
				if(!CommonUIManager.Instance_.Curtain_.IsFadeIn){
					CommonUIManager.Instance_.Curtain_.IsFadeIn = true;
					CommonUIManager.Instance_.Curtain_.FadeInAnimation (new Color (0f, 0f, 0f));
				}

				ePate.IsVisible = true;
				
				SetBackStage.Background_.ChangeBlur (false);

				SetSkipButton(false);
			}
			else {
				ePate.IsVisible = false;

				SetBackStage.Background_.ChangeBlur (false);

				SetSkipButton(true);
			}
		}
		public void SetEpisodePlateEnd(EpisodePlate.Mode mode){
			isEnd = true;
		}

		public void SetSkipButton(bool flag){
			GameObject tMainDisplay = GameObject.Find("TheaterMainDisplay");
			if(tMainDisplay != null){
				GameObject skipButton = tMainDisplay.GetComponent<TheaterMainDisplay>().GetSkipButton();
				skipButton.SetActive(flag);
			}
		}
	}
}
