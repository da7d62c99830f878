/*
 * Does nothing but end at once: Setup raises isEnd, and no parameter is read or logged.
 */
using System.Collections.Generic;
using LantaNor.EventScript;


namespace Valdezo.EventScript.Command
{
	public class DebugLog : ScriptCommand
	{
		public DebugLog()
		{
			
		}
		public DebugLog(string cmd, List<string> parameter) : base(cmd, parameter)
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
