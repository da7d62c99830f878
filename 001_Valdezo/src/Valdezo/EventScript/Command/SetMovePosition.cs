/*
 * Script command that starts a 3D character move toward x, y and z from parameters 1 to 3, using
 * the time in parameter 0. It finishes right away and does not wait for the move to end.
 */
using System.Collections.Generic;
using LantaNor.EventScript;
using UnityEngine;

namespace Valdezo.EventScript.Command
{
	public class SetMovePosition : ScriptCommand
	{
		public SetMovePosition()
		{
		}

		public SetMovePosition(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}

		public override void Setup()
		{
			float moveTime = LantaNor.EventScript.ScriptCommandBase.getFloatParameter(parameter_[0]);
			float endX = LantaNor.EventScript.ScriptCommandBase.getFloatParameter(parameter_[1]);
			float endY = LantaNor.EventScript.ScriptCommandBase.getFloatParameter(parameter_[2]);
			float endZ = LantaNor.EventScript.ScriptCommandBase.getFloatParameter(parameter_[3]);
			// The begin point is always the origin. For the parameters 1.5, 2, 0, 5 the character
			// is told to move from (0, 0, 0) to (2, 0, 5) with a time of 1.5.
			Vector3 beginPosition = new Vector3(0f, 0f, 0f);
			Vector3 endPosition = new Vector3(endX, endY, endZ);
			Singleton<ScriptCharacter>.Instance.SetMovePosition(beginPosition, endPosition, moveTime);
			Singleton<ScriptCharacter>.Instance.SetMotionMoveEnable(false, beginPosition, moveTime);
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
