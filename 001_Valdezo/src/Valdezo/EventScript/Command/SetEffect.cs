/*
 * Script command that plays or stops an effect on the character system named by the shared static
 * dimensionType_, and finishes in Setup. Other commands such as SetCharacter write dimensionType_,
 * so the order of commands in a script decides which singleton gets the effect. Until something
 * writes it, the field holds its default value 0, which is Character2D.
 */
using System.Collections.Generic;
using LantaNor.EventScript;
using Valdezo;

namespace Valdezo.EventScript.Command
{
	public class SetEffect : ScriptCommand
	{
		public enum DimensionType
		{
			Character2D,
			Character3D
		}

		public static SetEffect.DimensionType dimensionType_;

		public SetEffect()
		{
		}

		public SetEffect(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}

		public override void Setup()
		{
			int effectId = LantaNor.EventScript.ScriptCommandBase.getIntParameter(parameter_[0]);
			// Only the value 1 plays the effect; 0, 2 or any other value stops it.
			int playFlag = LantaNor.EventScript.ScriptCommandBase.getIntParameter(parameter_[1]);
			Debug.Log.DebugIM("cmd_SetEffect:" + effectId.ToString());
			if (dimensionType_ == SetEffect.DimensionType.Character3D)
			{
				if (playFlag == 1)
				{
					Singleton<ScriptCharacter>.Instance.PlayEffect(effectId);
				}
				else
				{
					Singleton<ScriptCharacter>.Instance.StopEffect(effectId);
				}
			}
			else if (playFlag == 1)
			{
				Singleton<ScriptCharacter2d>.Instance.PlayEffect(effectId);
			}
			else
			{
				Singleton<ScriptCharacter2d>.Instance.StopEffect(effectId);
			}
			isEnd = true;
		}

		public override void Cleanup()
		{
		}

		public override void Exec()
		{
		}

		public static void Clear()
		{
			// Clear gives the active character the id 900 and then hides it, on the 3D or 2D side
			// according to dimensionType_.
			if (dimensionType_ == SetEffect.DimensionType.Character3D)
			{
				Singleton<ScriptCharacter>.Instance.SetupAvatar(900);
				Singleton<ScriptCharacter>.Instance.SetDisplayOff();
			}
			if (dimensionType_ == SetEffect.DimensionType.Character2D)
			{
				Singleton<ScriptCharacter2d>.Instance.SetCharacter(900);
				Singleton<ScriptCharacter2d>.Instance.SetDisplayOff();
			}
		}
	}
}
