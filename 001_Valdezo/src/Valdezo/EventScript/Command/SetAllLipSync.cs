using System.Collections.Generic;
using Valdezo.Scene.Avatar;
using Valdezo.Scene.CommonUI;
using LantaNor.EventScript;


namespace Valdezo.EventScript.Command
{
	/// <summary>
	/// Turns lip sync on when the first parameter is 1, and off otherwise.
	/// </summary>
	public class SetAllLipSync : ScriptCommand
	{
		public SetAllLipSync()
		{
		}
		public SetAllLipSync(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
			parameter_ = parameter;
		}
		// セットアップ
		public override void Setup(){
			// int.Parse throws when the first parameter is not a number.
			if(int.Parse(parameter_[0]) == 1){//リップあり
				Singleton<ScriptCharacter>.Instance.SetLipSync (true);
			}else{//リップなし
				Singleton<ScriptCharacter>.Instance.SetLipSync (false);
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
