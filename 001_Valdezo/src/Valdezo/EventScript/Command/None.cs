/*
 * No-op command that ends in Setup; Cleanup and Exec are empty, and all parameters are ignored.
 */
using System.Collections.Generic;
using LantaNor.EventScript;

namespace Valdezo.EventScript.Command
{
	public class None : ScriptCommand
	{
		public None()
		{
			
		}
		public None(string cmd, List<string> parameter) : base(cmd, parameter)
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
