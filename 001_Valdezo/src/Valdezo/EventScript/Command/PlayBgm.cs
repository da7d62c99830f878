/*
 * Starts or fades out background music by index and curtain type. It then holds the step for half
 * a second before ending.
 */
using System.Collections.Generic;
using Valdezo.Scene.Avatar;
using Valdezo.Scene.CommonUI;
using LantaNor.EventScript;

using UnityEngine;

namespace Valdezo.EventScript.Command
{
	public class PlayBgm : ScriptCommand
	{
		public PlayBgm()
		{
			
		}
		public PlayBgm(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}

		private float waitTime_;
		private float elapsedWaitTime_;

		// セットアップ
		public override void Setup(){
			int bgmIndex = getIntParameter(parameter_[0]);
			int curtainType = getIntParameter(parameter_[1]);
			Valdezo.Debug.Log.DebugIM("cmd_PlayBgm:" + bgmIndex.ToString());
			Play(bgmIndex, curtainType);
			waitTime_ = 0.5f;
			elapsedWaitTime_ = 0f;
		}
		// 終了
		public override void Cleanup(){
		}
		/// <summary>
		/// Exec adds each call's Time.deltaTime and ends only once more than 0.5 seconds have built
		/// up, which is roughly 30 frames at 60 fps.
		/// </summary>
		public override void Exec(){
			elapsedWaitTime_ += Time.deltaTime;
			if(elapsedWaitTime_ <= waitTime_){
				return;
			}
			isEnd = true;
		}

		public void Play(int index,  int type){
			// Index 0 maps to an empty name and 1 to 12 map to the listed tracks, so the index
			// must lie between 0 and 12.
			string[] soundBgmResourceName = { 
				string.Empty,
				"bgm_001_title",
				"bgm_002_home",
				"bgm_003_gakkyoku_play",
				"bgm_004_story_top",
				"bgm_005_center_girl",
				"bgm_006_kanyuu_gacha",
				"bgm_007_story_01",
				"bgm_008_story_02",
				"bgm_009_story_03",
				"bgm_010_event_001",
				"bgm_011_home2",
				"bgm_012_story_04",
			};
			
			// Both speeds stay 0 unless a type sets them. Type 1 plays at speed 0 and type 2 at
			// 0.034. Type 3 stops the current BGM at 0.034 and ignores the index. Any other type
			// does nothing.
			float fadeInFadeOutSpeed = 0.0f;
			float fadeInFadeOutSpeedOut = 0.0f;		//BGMフェードアウト速さ
			
			//0=ナシ 1=ハードシャープ 2=ソフト立ち上がり 3=ソフトフェードアウト
			if(type == 1){
				MainSoundManager.Instance_.PlayBGM(soundBgmResourceName[index], fadeInFadeOutSpeed);
			}else if(type == 2){
				fadeInFadeOutSpeed = 0.034f;
				MainSoundManager.Instance_.PlayBGM(soundBgmResourceName[index], fadeInFadeOutSpeed);
			}else if(type == 3){
				fadeInFadeOutSpeedOut = 0.034f;
				MainSoundManager.Instance_.StopBGM(fadeInFadeOutSpeedOut);
			}
		}

	}
}
