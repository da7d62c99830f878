/*
 * Script command that turns lip sync on the 3D character on or off from its first parameter, and
 * finishes in Setup.
 */
using System.Collections.Generic;
using LantaNor.EventScript;
using Valdezo;

namespace Valdezo.EventScript.Command
{
	public class SetLipSync : ScriptCommand
	{
		public SetLipSync()
		{
		}

		public SetLipSync(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}

		public override void Setup()
		{
			int enableFlag = LantaNor.EventScript.ScriptCommandBase.getIntParameter(parameter_[0]);
			Debug.Log.DebugIM("cmd_SetLipSync:" + enableFlag.ToString());
			// Only 1 enables lip sync; 0 or any other value disables it. The type is set to
			// Message in both cases.
			Singleton<ScriptCharacter>.Instance.LipSyncEnable = (enableFlag == 1);
			Singleton<ScriptCharacter>.Instance.LipSyncTypeValue = ScriptCharacter.LipSyncType.Message;
			isEnd = true;
		}

		public override void Cleanup()
		{
		}

		public override void Exec()
		{
		}
	}
}
