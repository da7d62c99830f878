/*
 * Closes a script run. With a title enabled, it shows the episode plate in END mode, built from
 * the current and next rows of the episode or story master data, and ends when the plate calls
 * back for end or next. Without a title it ends at once, unless IsWaitMotionEnd is set. In that
 * case it waits for EndScript and for no voices to be playing, and Cleanup then clears script
 * effects. Each constructor resets both static flags.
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
	public class ScriptEnd : ScriptCommand
	{
		public static bool IsWaitMotionEnd = false;
		public static bool IsEndWaitMotionEnd = false;

		public ScriptEnd()
		{
		}
		public ScriptEnd(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
			IsWaitMotionEnd = false;
			IsEndWaitMotionEnd = false;
		}
		// セットアップ
		public override void Setup(){
			if(ScriptExecute.TitleEnable){
				SetEndTitle();
			}
		}
		// 終了
		public override void Cleanup(){
			if(ScriptExecute.TitleEnable){

			}else{
				Singleton<ScriptEffect>.Instance.EventClear(false);
			}
		}
		public override void Exec(){
			if(ScriptExecute.TitleEnable){

			}else{
				if(IsWaitMotionEnd){//待ちモーション待つ
					// EndScript must have been called and the voice count must be zero; the flags
					// are then cleared so a later ScriptEnd starts fresh.
					if(IsEndWaitMotionEnd && MainSoundManager.Instance_.PlayVoiceCount() == 0){
						IsWaitMotionEnd = false;
						IsEndWaitMotionEnd = false;
						isEnd = true;
					}
				}else{
					isEnd = true;
				}
			}
		}

		public static void EndScript(){
			IsEndWaitMotionEnd = true;
		}

		public void SetEndTitle(){
			EpisodePlateData data = new EpisodePlateData();
			data.IsNexStoryExist = true;
			data.MyLevel = 1;
			data.NextStoryReleaseLevel = 2;
			data.EpisodeNumber = 1;
			data.Title = "タイトル";

			if(ScriptExecute.AvatarIndex != -1) {
				MasterEpisode currentMasterEpisode = DataManager.MasterData.MasterEpisode.Find(
					obj => {
						return int.Parse(obj.Story_number) == ScriptExecute.StoryIndex && obj.Avatar_id == ScriptExecute.AvatarIndex;
					}
				);
				
				// The next avatar episode is the one whose Story_number is one above the current
				// one; for example, StoryIndex 3 looks for 4.
				MasterEpisode nexMasterEpisode = DataManager.MasterData.MasterEpisode.Find(
					obj => {
						return int.Parse(obj.Story_number) == ScriptExecute.StoryIndex + 1 && obj.Avatar_id == ScriptExecute.AvatarIndex;
					}
				);
				
				if(currentMasterEpisode != null) {
					data.EpisodeNumber = int.Parse(currentMasterEpisode.Story_number);
					data.Title = currentMasterEpisode.Story_name;
					data.TournamentId = 0;
					
					data.IsNexStoryExist = true;
					// The next-story option is offered only if the current row's Coming_soon is
					// not 1 and a next row exists.
					if(currentMasterEpisode.Coming_soon == 1 || nexMasterEpisode == null) {
						data.IsNexStoryExist = false;
					}
					
					// The release level comes from the next row's Avatar_level; with no next row,
					// the default of 2 set above stays.
					if(nexMasterEpisode != null){
						data.NextStoryReleaseLevel = nexMasterEpisode.Avatar_level;
					}

					data.MyLevel = 1;
					
					if(AvatarSceneManager.targetAvatarData != null &&
					   AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo != null){
						data.MyLevel = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.Level;
					}
				}
			}

			if(ScriptExecute.AvatarIndex == -1) {
				MasterStory currentMasterStory = DataManager.MasterData.MasterStory.Find(
					obj => {
						return obj.Story_id == ScriptExecute.StoryIndex;
					}
				);

				MasterStory nexMasterStory = DataManager.MasterData.MasterStory.Find(
					obj => {
						return obj.Story_id == ScriptExecute.StoryIndex + 1;
					}
				);

				if(currentMasterStory != null) {
					data.EpisodeNumber = currentMasterStory.Story_id;
					data.Title = currentMasterStory.Story_name;
					data.TournamentId = currentMasterStory.Tournament_id;
					
					data.IsNexStoryExist = true;
					if(currentMasterStory.Coming_soon == 1 || nexMasterStory == null) {
						data.IsNexStoryExist = false;
					}
					
					if(nexMasterStory != null){
						// For main stories the next row's Player_level is used instead, and
						// MyLevel is the player's own level rather than an avatar's.
						data.NextStoryReleaseLevel = nexMasterStory.Player_level;
					}
					
					data.MyLevel = DataManager.PlayerData.PlayerInfo.Level;
				}
			}

			GameObject tMainDisplay = GameObject.Find("TheaterMainDisplay").gameObject;

			GameObject episodePlate = tMainDisplay.GetComponent<TheaterMainDisplay>().GetEpisodePlate();
			EpisodePlate ePate = episodePlate.GetComponent<EpisodePlate>();
			// Unlike the opening plate, this one also gets a next callback: SetEpisodePlateNext
			// ends the step and sets ScriptExecute.NextStory.
			ePate.SetUp(EpisodePlate.Mode.END, data, SetEpisodePlateEnd, SetEpisodePlateNext);
			ePate.IsVisible = true;

			SetBackStage.Background_.ChangeBlur (false);
			SetSkipButton(false);
		}
		public void SetEpisodePlateEnd(EpisodePlate.Mode mode){
			isEnd = true;
		}
		public void SetEpisodePlateNext(EpisodePlate.Mode mode){
			isEnd = true;
			ScriptExecute.NextStory = true;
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
