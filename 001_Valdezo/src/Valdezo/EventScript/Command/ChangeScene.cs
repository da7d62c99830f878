/*
 * Runs a black curtain fade chosen by the first parameter: 1 fades in, 2 fades out, and any other
 * value does nothing. The step ends in Setup without waiting for the animation to finish.
 */
using LantaNor.EventScript;
using Valdezo.Scene.CommonUI;
using System.Collections.Generic;
using Valdezo.Scene.Avatar;
using UnityEngine;

namespace Valdezo.EventScript.Command
{
	public class ChangeScene : ScriptCommand
	{
		/// <summary> The curtain the first parameter asks for. </summary>
		public enum ChangeType {
			FADEIN = 1,
			FADEOUT = 2,
		}

		public ChangeScene()
		{
			
		}
		public ChangeScene(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}
		// セットアップ
		public override void Setup(){
			Valdezo.Debug.Log.DebugIM("cmd_ChangeSceneStart");
			// The first parameter is required; there is no fallback when it is missing.
			int type = getIntParameter(parameter_[0]);
			if(type == (int)ChangeType.FADEIN){
				CommonUIManager.Instance_.Curtain_.FadeInAnimation (new Color (0f, 0f, 0f));
			}
			else if(type == (int)ChangeType.FADEOUT){
				CommonUIManager.Instance_.Curtain_.FadeOutAnimation (new Color (0f, 0f, 0f));
			}

			isEnd = true;
		}
		// 終了
		public override void Cleanup(){
		}

		public override void Exec(){
		}
	}
}
