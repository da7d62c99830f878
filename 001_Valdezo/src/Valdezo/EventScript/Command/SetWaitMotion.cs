/*
 * Script command that sets the 3D character's wait motion to the id in the first parameter, and
 * finishes in Setup.
 */
using System.Collections.Generic;
using LantaNor.EventScript;

namespace Valdezo.EventScript.Command
{
	public class SetWaitMotion : ScriptCommand
	{
		public SetWaitMotion()
		{
		}

		public SetWaitMotion(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}

		public override void Setup()
		{
			int motionId = LantaNor.EventScript.ScriptCommandBase.getIntParameter(parameter_[0]);
			Debug.Log.DebugIM("cmd_SetWaitMotion:" + motionId.ToString());
			Singleton<ScriptCharacter>.Instance.SetWaitMotion(motionId);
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
