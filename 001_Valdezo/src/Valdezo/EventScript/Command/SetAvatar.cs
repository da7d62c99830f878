/*
 * Loads the 3D avatar with the id in the first parameter and records the Character3D dimension
 * type in the shared SetEffect.dimensionType_. The step ends at once.
 */
using System.Collections.Generic;
using Valdezo.Scene.Avatar;
using Valdezo.Scene.CommonUI;
using Valdezo.Data;
using LantaNor.EventScript;


namespace Valdezo.EventScript.Command
{
	public class SetAvatar : ScriptCommand
	{
		public SetAvatar()
		{
			
		}
		public SetAvatar(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}
		// セットアップ
		public override void Setup(){
			Valdezo.Debug.Log.DebugIM("cmd_SetAvatar");
			int avatarId = getIntParameter(parameter_[0]);
			ScriptCharacter.Instance.SetupAvatar(avatarId);

			SetEffect.dimensionType_ = SetEffect.DimensionType.Character3D;

			isEnd = true;
		}
		// 終了
		public override void Cleanup(){
		}
		public override void Exec(){
		}
	}
}
