/*
 * Script command that asks the 3D character to set up a model from three integer parameters. Exec
 * then checks IsSetup every frame, and the command finishes only once setup reports done.
 */
using System.Collections.Generic;
using LantaNor.EventScript;

namespace Valdezo.EventScript.Command
{
	public class SetupModelData : ScriptCommand
	{
		public SetupModelData()
		{
		}

		public SetupModelData(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}

		public override void Setup()
		{
			int firstValue = LantaNor.EventScript.ScriptCommandBase.getIntParameter(parameter_[0]);
			int secondValue = LantaNor.EventScript.ScriptCommandBase.getIntParameter(parameter_[1]);
			int thirdValue = LantaNor.EventScript.ScriptCommandBase.getIntParameter(parameter_[2]);
			Debug.Log.DebugIM(string.Concat(new string[]
			{
				"cmd_SetupModelData:",
				firstValue.ToString(),
				":",
				secondValue.ToString(),
				":",
				thirdValue.ToString()
			}));
			Singleton<ScriptCharacter>.Instance.SetupModelForScriptSC(firstValue, secondValue, thirdValue);
		}

		public override void Cleanup()
		{
		}

		public override void Exec()
		{
			// If IsSetup never returns true, the command never finishes and the script keeps
			// waiting on it.
			if (Singleton<ScriptCharacter>.Instance.IsSetup())
			{
				isEnd = true;
			}
		}
	}
}
