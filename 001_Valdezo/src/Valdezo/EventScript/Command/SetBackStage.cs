/*
 * Changes the background to the id in the first parameter through the static Background_, which
 * must be set before this runs. The step ends only when SetById calls SetIsEnd.
 */
using System.Collections.Generic;
using Valdezo.Scene.Avatar;
using Valdezo.Scene.CommonUI;
using LantaNor.EventScript;


namespace Valdezo.EventScript.Command
{
	public class SetBackStage : ScriptCommand
	{
		/// <summary>
		/// Shared with BeginTitle and ScriptEnd, which use it to turn the background blur off.
		/// </summary>
		public static Background Background_;

		public SetBackStage()
		{
		}
		public SetBackStage(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}
		// セットアップ
		public override void Setup(){
			int backId = getIntParameter(parameter_[0]);

			Background_.SetById(backId, SetIsEnd);
		}
		// 終了
		public override void Cleanup(){
		}
		public override void Exec(){
		}

		public void SetIsEnd(){
			isEnd = true;
		}
	}
}
