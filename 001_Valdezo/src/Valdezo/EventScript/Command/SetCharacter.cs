/*
 * Script command that reads a character id from the first parameter, shows that character through
 * ScriptCharacter2d, and finishes in Setup.
 */
using System.Collections.Generic;
using LantaNor.EventScript;

namespace Valdezo.EventScript.Command
{
	public class SetCharacter : ScriptCommand
	{
		public SetCharacter()
		{
		}

		public SetCharacter(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}

		public override void Setup()
		{
			int characterId = LantaNor.EventScript.ScriptCommandBase.getIntParameter(parameter_[0]);
			Debug.Log.DebugIM("cmd_SetCharacter:" + characterId.ToString());
			Singleton<ScriptCharacter2d>.Instance.SetCharacter(characterId);
			// Records that the 2D character is now active, so later SetEffect commands and
			// SetEffect.Clear go to ScriptCharacter2d.
			SetEffect.dimensionType_ = SetEffect.DimensionType.Character2D;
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
