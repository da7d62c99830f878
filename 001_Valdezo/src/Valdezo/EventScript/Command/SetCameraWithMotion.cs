/*
 * Builds a list of up to five camera motion indices from the first five parameters. It passes the
 * same list to SetNextCameraMotion and SetNextFacialMotion, then ends.
 */
using System.Collections.Generic;
using Valdezo.Scene.Avatar;
using Valdezo.Scene.CommonUI;
using LantaNor.EventScript;


namespace Valdezo.EventScript.Command
{
	public class SetCameraWithMotion : ScriptCommand
	{
		public SetCameraWithMotion()
		{
			
		}
		public SetCameraWithMotion(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}
		// セットアップ
		public override void Setup(){
			List<int> motionIndexs = new List<int>();
			for(int i = 0; i < 5; i++){
				// All five parameters must be present; zeros are skipped and other values become
				// zero-based, so 3, 0, 1, 0, 0 gives [2, 0].
				int motionIndex = getIntParameter(parameter_[i]);//どのカメラモーションにするか, 0だったら強制終了用
				if(motionIndex != 0){
					motionIndexs.Add(motionIndex - 1);
				}
			}

			ScriptCharacter.Instance.SetNextCameraMotion(motionIndexs);
			ScriptCharacter.Instance.SetNextFacialMotion(motionIndexs);
			isEnd = true;
		}
		// 終了
		public override void Cleanup(){
		}
		public override void Exec(){
		}
	}
}
