/*
 * Sets the 2D character's facial expression to the index in the first parameter and ends the step
 * in Setup.
 */
using System.Collections.Generic;
using Valdezo.Scene.Avatar;
using Valdezo.Scene.CommonUI;
using LantaNor.EventScript;


namespace Valdezo.EventScript.Command
{
	public class CharacterEmotion : ScriptCommand
	{
		public CharacterEmotion()
		{
		
		}
		public CharacterEmotion(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}
		// セットアップ
		public override void Setup(){
			int emotionIndex = getIntParameter(parameter_[0]);//顔エモーションモーションを何番にするか、表情変更
			Valdezo.Debug.Log.DebugIM("cmd_CharacterEmotion:" + emotionIndex.ToString());
			// The index is passed on without a range check, so ScriptCharacter2d alone decides how
			// it is used.
			ScriptCharacter2d.Instance.SetEmotion(emotionIndex);
			isEnd = true;
		}
		// 終了
		public override void Cleanup(){
		}
		public override void Exec(){
		}
	}
}
