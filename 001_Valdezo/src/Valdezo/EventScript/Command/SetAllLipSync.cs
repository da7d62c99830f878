using System.Collections.Generic;
using Valdezo.Scene.Avatar;
using Valdezo.Scene.CommonUI;
using LantaNor.EventScript;


namespace Valdezo.EventScript.Command
{
	/// <summary>
	/// Both branches turn lip sync on, so the parameter does not change the result.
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
				Singleton<ScriptCharacter>.Instance.SetLipSync (true);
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
