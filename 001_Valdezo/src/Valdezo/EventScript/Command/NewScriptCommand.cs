/*
 * Empty command: Setup raises isEnd at once and no parameters are read, so it has no effect beyond
 * ending its own step.
 */
using System.Collections.Generic;
using LantaNor.EventScript;

namespace Valdezo.EventScript.Command
{
	public class NewScriptCommand : ScriptCommand
	{
		public NewScriptCommand()
		{
			
		}
		public NewScriptCommand(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}
		// セットアップ
		public override void Setup(){
			isEnd = true;
		}
		// 終了
		public override void Cleanup(){
		}
		public override void Exec(){
		}
	}
}
