/*
 * Plays the sound effect whose index is the first parameter through MainSoundManager. The step
 * ends at once, without waiting for the sound to finish.
 */
using System.Collections.Generic;
using Valdezo.Scene.Avatar;
using Valdezo.Scene.CommonUI;
using LantaNor.EventScript;


namespace Valdezo.EventScript.Command
{
	public class PlaySe : ScriptCommand
	{
		public PlaySe()
		{
		
		}
		public PlaySe(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}
		// セットアップ
		public override void Setup(){
			int seIndex = getIntParameter(parameter_[0]);
			Valdezo.Debug.Log.DebugIM("cmd_PlaySe:" + seIndex.ToString());
			MainSoundManager.Instance_.PlaySE(seIndex);
			isEnd = true;
		}
		// 終了
		public override void Cleanup(){
		}
		public override void Exec(){
		}
	}
}
