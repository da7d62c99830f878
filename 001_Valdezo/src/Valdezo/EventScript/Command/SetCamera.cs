/*
 * Sets the 3D camera framing or the camera distance from the index in the first parameter. It then
 * turns the character toward the camera.
 */
using System.Collections.Generic;
using Valdezo.Scene.Avatar;
using Valdezo.Scene.CommonUI;
using LantaNor.EventScript;


namespace Valdezo.EventScript.Command
{
	public class SetCamera : ScriptCommand
	{
		public SetCamera()
		{
		}
		public SetCamera(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}
		// セットアップ
		public override void Setup(){
			Valdezo.Debug.Log.DebugIM("cmd_SetCamera");
			int cameraIndex = getIntParameter(parameter_[0]);
			// Framing is reset to Default first, so indices 4 to 7 also leave the framing at
			// Default; indices 1 to 3 change framing only and keep the previous distance.
			ScriptCharacter.Instance.CmrType = ScriptCharacter.CameraType.Default;
			// An index outside 1 to 7 matches no case, so only the Default reset applies.
			switch (cameraIndex) {
			case 1:
				ScriptCharacter.Instance.CmrType = ScriptCharacter.CameraType.Default;
				break;
			case 2:
				ScriptCharacter.Instance.CmrType = ScriptCharacter.CameraType.BustUp;
				break;
			case 3:
				ScriptCharacter.Instance.CmrType = ScriptCharacter.CameraType.WaistUp;
				break;
			case 4:
				// Distance indices set the same distance on both the 2D and the 3D character.
				ScriptCharacter2d.Instance.CameraDist = ScriptCharacter2d.CameraDistance.Long;
				ScriptCharacter.Instance.CmrDistance = ScriptCharacter.CameraDistance.Long;
				break;
			case 5:
				ScriptCharacter2d.Instance.CameraDist = ScriptCharacter2d.CameraDistance.Middle;
				ScriptCharacter.Instance.CmrDistance = ScriptCharacter.CameraDistance.Middle;
				break;
			case 6:
				ScriptCharacter2d.Instance.CameraDist = ScriptCharacter2d.CameraDistance.Short;
				ScriptCharacter.Instance.CmrDistance = ScriptCharacter.CameraDistance.Short;
				break;
			case 7:
				ScriptCharacter2d.Instance.CameraDist = ScriptCharacter2d.CameraDistance.Near;
				ScriptCharacter.Instance.CmrDistance = ScriptCharacter.CameraDistance.Near;
				break;
			}
			ScriptCharacter.Instance.SetDirectionToCamera();
			isEnd = true;
		}
		// 終了
		public override void Cleanup(){
		}
		public override void Exec(){
		}
	}
}
