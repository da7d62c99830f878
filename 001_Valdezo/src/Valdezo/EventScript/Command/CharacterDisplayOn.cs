/*
 * Shows a 2D standing picture chosen by index at a given X and Y position. It then waits until
 * ScriptCharacter2d reports that the display is finished.
 */
using System.Collections.Generic;
using Valdezo.Scene.Avatar;
using Valdezo.Scene.CommonUI;
using LantaNor.EventScript;

namespace Valdezo.EventScript.Command
{
	public class CharacterDisplayOn : ScriptCommand
	{
		public CharacterDisplayOn()
		{
		
		}
		public CharacterDisplayOn(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}
		// セットアップ
		public override void Setup(){
			Valdezo.Debug.Log.DebugIM("cmd_CharacterDisplayOn:");
			int tachieIndex = getIntParameter(parameter_[0]);//どの立ち絵を表示するか
			int posX = getIntParameter(parameter_[1]);//立ち絵の表示X座標を指定
			int posY = getIntParameter(parameter_[2]);//立ち絵の表示Y座標を指定
			ScriptCharacter2d.Instance.SetDisplayOnSC(tachieIndex, posX, posY);
		}
		// 終了
		public override void Cleanup(){
		}
		/// <summary>
		/// Exec polls IsEndDisplayOn on every call and raises isEnd only once it returns true, so
		/// the step lasts as long as the display-on process.
		/// </summary>
		public override void Exec(){
			if(ScriptCharacter2d.Instance.IsEndDisplayOn()){
				isEnd = true;
			}
		}
	}
}
