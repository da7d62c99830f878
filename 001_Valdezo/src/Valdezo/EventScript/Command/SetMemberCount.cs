/*
 * Script command that passes the member count from the script to both the 2D and the 3D character
 * singletons, and finishes in Setup.
 */
using System.Collections.Generic;
using LantaNor.EventScript;
using Valdezo;

namespace Valdezo.EventScript.Command
{
	public class SetMemberCount : ScriptCommand
	{
		public SetMemberCount()
		{
		}

		public SetMemberCount(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}

		public override void Setup()
		{
			Debug.Log.DebugIM("cmd_SetMemberCount");
			int memberCount = LantaNor.EventScript.ScriptCommandBase.getIntParameter(parameter_[0]);
			// Both singletons get the count minus one, so a script value of 3 is stored as 2.
			Singleton<ScriptCharacter2d>.Instance.MemberCount = memberCount - 1;
			Singleton<ScriptCharacter>.Instance.MemberCount = memberCount - 1;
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
