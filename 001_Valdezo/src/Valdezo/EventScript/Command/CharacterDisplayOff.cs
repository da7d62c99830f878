/*
 * Hides the 2D character through ScriptCharacter2d and ends the step in Setup, so Exec has nothing
 * to do.
 */
using System.Collections.Generic;
using Valdezo.Scene.Avatar;
using Valdezo.Scene.CommonUI;
using LantaNor.EventScript;

namespace Valdezo.EventScript.Command
{
	public class CharacterDisplayOff : ScriptCommand
	{
		public CharacterDisplayOff()
		{
			
		}
		public CharacterDisplayOff(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}
		// セットアップ
		public override void Setup(){
			Valdezo.Debug.Log.DebugIM("cmd_CharacterDisplayOff:");
			// No parameters are read, so any given on the script line are ignored.
			ScriptCharacter2d.Instance.SetDisplayOff();
			isEnd = true;
		}
		// 終了
		public override void Cleanup(){
		}
		public override void Exec(){
		}
	}
}
